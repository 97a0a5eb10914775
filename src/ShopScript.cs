using UnityEngine;

/// <summary>
/// The plane's shop: slotsNumber slots of at most maxSlotCapacity goods, one kind a slot. What
/// the slots hold is paid only when the order is confirmed, but it already counts against gold.
/// </summary>
public class ShopScript : UpgradableScript, ISlotsDatasource
{
    private ShopObject shopObject;
    public ItemObject[] slots = new ItemObject[0];
    private int[] quantities = new int[0];

    public void SetUp(ShopObject shopObject)
    {
        this.shopObject = shopObject;
        base.SetUp(shopObject);
    }

    /// <summary>
    /// Returns how many went in: bounded by the room left in the slots and by the gold left after
    /// what the slots already hold.
    /// </summary>
    public int AddItems(ItemObject item, int quantity)
    {
        int affordable = item.price > 0 ? (mapper.gameManager.Gold - SlotsPrice()) / item.price : quantity;
        int toAdd = Mathf.Min(quantity, affordable);
        int added = 0;
        // Slots already holding this kind are filled before empty ones.
        for (int pass = 0; pass < 2; pass++)
        {
            for (int i = 0; i < slots.Length && added < toAdd; i++)
            {
                if ((pass == 0 && item.Equals(slots[i])) || (pass == 1 && slots[i] == null))
                {
                    int count = Mathf.Min(shopObject.maxSlotCapacity - quantities[i], toAdd - added);
                    slots[i] = item;
                    quantities[i] += count;
                    added += count;
                }
            }
        }
        EventManager.TrigOnShopItemsValueChange(SlotsPrice());
        return added;
    }

    private int SlotsPrice()
    {
        int price = 0;
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i] != null)
                price += slots[i].price * quantities[i];
        }
        return price;
    }

    public void Reset()
    {
        slots = new ItemObject[shopObject.slotsNumber];
        quantities = new int[shopObject.slotsNumber];
        EventManager.TrigOnShopItemsValueChange(0);
    }

    public float FillPercentage(int position)
    {
        return quantities[position] / (float)shopObject.maxSlotCapacity;
    }

    public ItemObject GetItemByPosition(int position)
    {
        return slots[position];
    }

    public int GetItemQuantityByPosition(int position)
    {
        return quantities[position];
    }

    /// <summary>
    /// An upgrade adds slots and keeps what the old ones hold.
    /// </summary>
    protected override void UpdateLevelUI()
    {
        System.Array.Resize(ref slots, shopObject.slotsNumber);
        System.Array.Resize(ref quantities, shopObject.slotsNumber);
        UpdateUpgradePanel();
        mapper.planeShop.SelectLevel(shopObject.Level);
        mapper.gameManager.TrackActions("upgrade*(shopx" + shopObject.Level + ")");
    }

    protected override Sprite GetSpriteByLevel(int level)
    {
        return null;
    }
}
