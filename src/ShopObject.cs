/*
 * Shop upgrade data: each level from 1 to 5 sets slot count, speed and the price of the next
 * level, and every Level change reruns that table.
 */
using UnityEngine;

public class ShopObject : UpgradableObject {

    public int maxSlotCapacity;
    public int slotsNumber;

    public ShopObject() { }

    /// <summary>
    /// The base constructor sets Level first, which already runs InitByLevel; the explicit call
    /// repeats it after maxSlotCapacity is set.
    /// </summary>
    public ShopObject(int level, int maxLevel) : base(level, maxLevel)
    {
        this.maxSlotCapacity = 10;
        this.InitByLevel(level);
    }

    public void InitByLevel(int level)
    {
        switch (level)
        {
            case 1:
                this.slotsNumber = 2;
                this.speed = 15;
                break;
            case 2:
                this.slotsNumber = 3;
                this.speed = 12;
                break;
            case 3:
                this.slotsNumber = 5;
                this.speed = 10;
                break;
            case 4:
                this.slotsNumber = 6;
                this.speed = 8;
                break;
            case 5:
                this.slotsNumber = 7;
                this.speed = 6;
                break;
            // Other levels keep the previous slots and speed, yet the price is still recomputed.
            default:
                break;
        }
        // Next-level price: level 2 stores GetPriceByLevel(3) = 800, and level 5 stores 0.
        this.price = this.GetPriceByLevel(level + 1);
    }

    public override int GetPriceByLevel(int level)
    {
        switch (level)
        {
            case 1:
                return 100;
            case 2:
                return 250;
            case 3:
                return 800;
            case 4:
                return 1600;
            case 5:
                return 3200;
        }
        return 0;
    }

    protected override void LevelUpdated()
    {
        this.InitByLevel(this.Level);
    }
}
