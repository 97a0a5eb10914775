using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One row of the warehouse panel: a good or an animal with its count, and buttons that move
/// some of them into the transporter slots.
/// </summary>
public class WarehouseListElementScript : MonoBehaviour
{
    private Mapper mapper;
    public ItemObject itemObject;
    private int count;
    public Image image;
    public TextMeshProUGUI countText;
    public TextMeshProUGUI valueText;
    public SFX addToSlotSound;

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
    }

    public void Display(ItemObject itemObject, int count)
    {
        this.itemObject = itemObject;
        this.count = count;
        GetComponent<Animator>().enabled = true;
        transform.localScale = Vector3.one;
        countText.text = "x" + count;
        valueText.text = itemObject.value.ToString();
        image.sprite = mapper.GetWarehouseSpriteByType(itemObject.type);
    }

    /// <summary>
    /// Moves up to quantity of this row into the transporter; the row hides once it is empty.
    /// </summary>
    public void AddToTransporter(int quantity)
    {
        int added = mapper.transporterScript.AddItems(itemObject, Mathf.Min(quantity, count));
        if (added != 0)
        {
            SoundManager.Play(addToSlotSound, Vector3.zero);
            mapper.panelWarehouseScript.Remove(itemObject, added);
            count -= added;
            countText.text = "x" + count;
            if (count == 0)
                transform.localScale = Vector3.zero;
            mapper.panelWarehouseScript.UpdateSlotsUI();
        }
    }
}
