using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One box of the warehouse grid: coloured by its good, with the good's icon.
/// </summary>
public class WarehouseGridElementScript : MonoBehaviour
{
    public Image background;
    public Image icon;

    public void SetUp(Color color, Sprite sprite)
    {
        background.color = color;
        icon.sprite = sprite;
    }
}
