using UnityEngine;
using TMPro;

/// <summary>
/// Counts the level's seconds in game time, so it stands still while the game is paused.
/// </summary>
public class TimePanelScript : MonoBehaviour
{
    public TextMeshProUGUI timeText;
    private float elapsed;

    public int CurrentTime
    {
        get { return (int)elapsed; }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        timeText.text = (CurrentTime / 60).ToString("00") + ":" + (CurrentTime % 60).ToString("00");
    }
}
