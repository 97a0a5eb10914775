/*
 * Draws one slot button from any ISlotsDatasource, such as the shop or the transporter: a fill
 * bar, the item icon, the quantity and a total. For an empty slot only the fill bar stays; the
 * icon, texts and coin are hidden.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SlotScript : MonoBehaviour
{
	private Mapper mapper;

	public Image barAmount;
	public Image itemImage;
	public TextMeshProUGUI nbSell;
    public TextMeshProUGUI totalSell;
    public GameObject coin;
    public bool sellSlot;

	void Awake(){
		mapper = Camera.main.GetComponent<Mapper>();
	}

	public void UpdateUI(int position, ISlotsDatasource datasource)
	{
		barAmount.fillAmount = datasource.FillPercentage(position);
		ItemObject item = datasource.GetItemByPosition(position);
		if (item == null)
		{
			nbSell.gameObject.SetActive(false);
            totalSell.gameObject.SetActive(false);
			itemImage.enabled = false;
            coin.SetActive(false);
            return;
		}
		itemImage.enabled = true;
		nbSell.gameObject.SetActive(true);
		totalSell.gameObject.SetActive(true);
        coin.SetActive(true);

        // Exact runtime types choose the prefab lookup; any type other than AnimalObject,
        // ItemObject or BirdObject is treated as a dog.
        if (item.GetType() == typeof(AnimalObject))
        {
            itemImage.sprite = mapper.GetPrefabByAnimalType((AnimalType)item.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
        }
        else if (item.GetType() == typeof(ItemObject))
        {
            itemImage.sprite = mapper.GetPrefabByItemType((ItemType)item.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
        }
        else if (item.GetType() == typeof(BirdObject))
        {
            itemImage.sprite = mapper.GetPrefabByBirdType((BirdType)item.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
        }
        else
        {
            itemImage.sprite = mapper.GetPrefabByDogType((DogType)item.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
        }

        int quantity = datasource.GetItemQuantityByPosition(position);
        nbSell.text = "x"+ quantity;
        // Sell slots total by price and other slots by value; 3 units at 4 show x3 and 12.
        if (sellSlot)
        {
            totalSell.text = (item.price * quantity).ToString();
        }
        else
        {
            totalSell.text = (item.value * quantity).ToString();
        }
	}
}
