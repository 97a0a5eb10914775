/*
 * Warehouse upgrade data with a count per item and a list of box records; initByLevel sets box
 * capacity and box count from the level. The class does not override LevelUpdated, so setting
 * Level after construction leaves these stats unchanged until initByLevel is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarehouseObject : UpgradableObject {

    /// <summary>
    /// Keys compare by item type through ItemObject.Equals, so two ItemObject instances of one type
    /// share an entry.
    /// </summary>
    public Dictionary<ItemObject, int> warehouseItems;
    public List<WarehouseBoxUI> boxes;

    public float maxBoxesCapacity;
    public int maxBoxesNumber;
    
    /// <summary>
    /// The collections stay null with this constructor.
    /// </summary>
    public WarehouseObject() : base() { }

    public WarehouseObject(int level, int maxLevel) : base(level, maxLevel)
    {
        warehouseItems = new Dictionary<ItemObject, int>();
        boxes = new List<WarehouseBoxUI>();
        this.initByLevel(level);
    }

    public void initByLevel(int level)
    {
        switch (level)
        {
            case 1:
                maxBoxesCapacity = 1;
                // The box count is 40 at every level; only per-box capacity grows, from 1 to 20.
                this.maxBoxesNumber = 40;
                this.price = 0;
                break;
            case 2:
                maxBoxesCapacity = 3;
                this.maxBoxesNumber = 40;
                this.price = 150;
                break;
            case 3:
                maxBoxesCapacity = 6;
                this.maxBoxesNumber = 40;
                this.price = 500;
                break;
            case 4:
                maxBoxesCapacity = 12;
                this.maxBoxesNumber = 40;
                this.price = 1000;
                break;
            case 5:
                maxBoxesCapacity = 20;
                this.maxBoxesNumber = 40;
                break;
            default:
                break;
        }

        // This replaces the price set in the switch with the next level's price, e.g. level 2 ends
        // with GetPriceByLevel(3) = 500, not 150.
        this.price = this.GetPriceByLevel(level + 1);
    }

    public override int GetPriceByLevel(int level)
    {
        switch (level)
        {
            case 1:
                return 0;
            case 2:
                return 150;
            case 3:
                return 500;
            case 4:
                return 1000;
            case 5:
                return 1500;
        }
        return 0;
    }
}

public class WarehouseBoxUI
{
    public ItemObject itemObject;
    public float capacity;

    public WarehouseBoxUI(ItemObject io, float c)
    {
        this.itemObject = io;
        this.capacity = c;
    }
}
