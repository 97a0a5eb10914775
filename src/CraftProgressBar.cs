using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar over a building that shows how far a job has gone; hidden by scaling it to zero.
/// </summary>
public class CraftProgressBar : MonoBehaviour
{
    public Image bar;

    public void Show()
    {
        transform.localScale = Vector3.one;
    }

    public void Hide()
    {
        transform.localScale = Vector3.zero;
    }

    public void Set(float amount)
    {
        bar.fillAmount = amount;
    }
}
