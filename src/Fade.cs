using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen overlay shown while a popup is open; ClickManager ignores the field while it is
/// active.
/// </summary>
public class Fade : MonoBehaviour
{
    private static Fade instance;
    public static bool fadeActive;
    public Image overlay;

    void Awake()
    {
        instance = this;
        fadeActive = false;
        overlay.enabled = false;
    }

    public static void FadeIn()
    {
        fadeActive = true;
        instance.overlay.enabled = true;
    }

    public static void FadeOut()
    {
        fadeActive = false;
        instance.overlay.enabled = false;
    }
}
