using UnityEngine;

/// <summary>
/// The boat's hold: slotsNumber slots of at most maxSlotCapacity goods or animals, one kind a
/// slot, filled from the warehouse panel.
/// </summary>
public class TransporterScript : UpgradableScript, ISlotsDatasource
{
    private TransporterObject transporterObject;
    public ItemObject[] slots = new ItemObject[0];
    private int[] quantities = new int[0];

    public void SetUp(TransporterObject transporterObject)
    {
        this.transporterObject = transporterObject;
        base.SetUp(transporterObject);
    }

    /// <summary>
    /// Returns how many went in, bounded by the room left in the slots.
    /// </summary>
    public int AddItems(ItemObject item, int quantity)
    {
        int added = 0;
        // Slots already holding this kind are filled before empty ones.
        for (int pass = 0; pass < 2; pass++)
        {
            for (int i = 0; i < slots.Length && added < quantity; i++)
            {
                if ((pass == 0 && item.Equals(slots[i])) || (pass == 1 && slots[i] == null))
                {
                    int count = Mathf.Min(transporterObject.maxSlotCapacity - quantities[i], quantity - added);
                    slots[i] = item;
                    quantities[i] += count;
                    added += count;
                }
            }
        }
        return added;
    }

    public void Reset()
    {
        slots = new ItemObject[transporterObject.slotsNumber];
        quantities = new int[transporterObject.slotsNumber];
    }

    public float FillPercentage(int position)
    {
        return quantities[position] / (float)transporterObject.maxSlotCapacity;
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
        System.Array.Resize(ref slots, transporterObject.slotsNumber);
        System.Array.Resize(ref quantities, transporterObject.slotsNumber);
        UpdateUpgradePanel();
        mapper.boatTransport.SelectLevel(transporterObject.Level);
        mapper.gameManager.TrackActions("upgrade*(transporterx" + transporterObject.Level + ")");
    }

    protected override Sprite GetSpriteByLevel(int level)
    {
        return null;
    }
}
