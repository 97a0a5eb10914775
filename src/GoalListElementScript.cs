using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One mission of the goals panel: its picture and its goal.
/// </summary>
public class GoalListElementScript : MonoBehaviour
{
    public Mapper mapper;
    public Image image;
    public TextMeshProUGUI goalText;

    public void SetUp(MissionObject missionObject)
    {
        image.sprite = mapper.GetWarehouseSpriteByType(missionObject.type);
        goalText.text = "x" + missionObject.goal;
    }
}
