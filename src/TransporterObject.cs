/*
 * Transporter upgrade data: InitByLevel maps levels 1 to 5 to slot count, speed and next-level
 * price, and LevelUpdated reruns it on every Level change.
 */
using UnityEngine;

public class TransporterObject : UpgradableObject
{
    public int maxSlotCapacity;
    public int slotsNumber;

    public TransporterObject() { }

    /// <summary>
    /// Level is set by the base constructor before this body runs, so InitByLevel executes twice;
    /// maxSlotCapacity of 10 is fixed across levels.
    /// </summary>
    public TransporterObject(int level, int maxLevel) : base(level, maxLevel)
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
                this.speed = 20;
                break;
            case 2:
                this.slotsNumber = 3;
                this.speed = 16;
                break;
            case 3:
                this.slotsNumber = 5;
                this.speed = 12;
                break;
            case 4:
                this.slotsNumber = 6;
                this.speed = 9;
                break;
            case 5:
                this.slotsNumber = 7;
                this.speed = 6;
                break;
            default:
                break;
        }
        // Price of the next level, e.g. level 3 stores GetPriceByLevel(4) = 1500; at level 5 it is
        // 0.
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
                return 500;
            case 4:
                return 1500;
            case 5:
                return 3000;
        }
        return 0;
    }

    protected override void LevelUpdated()
    {
        this.InitByLevel(this.Level);
    }
}
