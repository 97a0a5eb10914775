using UnityEngine;
using TMPro;

/// <summary>
/// One reward tier of the goals panel: the time to beat, as mm:ss, and its gems.
/// </summary>
public class GemsGoalScript : MonoBehaviour
{
    public TextMeshProUGUI timeText;
    public TextMeshProUGUI gemsText;

    public void SetUp(int time, int gems)
    {
        timeText.text = (time / 60).ToString("00") + ":" + (time % 60).ToString("00");
        gemsText.text = gems.ToString();
    }
}
