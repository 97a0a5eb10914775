/*
 * Well upgrade data: InitByLevel sets capacity, fill price, speed and next-level price for levels
 * 1 to 5 and refills the well, and LevelUpdated reruns it on each Level change. CurrentCapacity is
 * clamped to maxCapacity.
 */
using UnityEngine;

public class WaterwellObject : UpgradableObject {

    public int maxCapacity;
    private int _currentCapacity;

    public int fillPrice;
    public float fillSpeed;

    public WaterwellObject() { }

    /// <summary>
    /// The base constructor sets Level first, so InitByLevel has already run once before this call.
    /// </summary>
    public WaterwellObject(int level, int maxLevel) : base(level, maxLevel)
    {
        this.InitByLevel(level);
    }

    public int CurrentCapacity
    {
        get { return _currentCapacity; }
        set {
            // Only the top is clamped: with maxCapacity 10, setting 12 stores 10, while negative
            // values pass through.
            if (value > maxCapacity)
                _currentCapacity = maxCapacity;
            else
                _currentCapacity = value;
        }
    }

    public void InitByLevel(int level)
    {
        switch (level)
        {
            case 1:
                this.maxCapacity = 5;
                this.fillPrice = 19;
                this.speed = 5;
                break;
            case 2:
                this.maxCapacity = 7;
                this.fillPrice = 17;
                this.speed = 5;
                break;
            case 3:
                this.maxCapacity = 10;
                this.fillPrice = 15;
                this.speed = 4;
                break;
            case 4:
                this.maxCapacity = 17;
                this.fillPrice = 13;
                this.speed = 4;
                break;
            case 5:
                this.maxCapacity = 25;
                this.fillPrice = 10;
                this.speed = 3;
                break;
            default:
                break;
        }
        // Every level change refills the well to the new maximum, e.g. level 3 sets 10.
        this.CurrentCapacity = this.maxCapacity;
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
                return 2000;
        }
        return 0;
    }

    int GetMaxCapacityByLevel()
    {
        // Level 2 gives 20 + 2 * 3 = 26.
        return 20 + this.Level * 3;
    }

    protected override void LevelUpdated()
    {
        this.InitByLevel(this.Level);
        // InitByLevel has already refilled to maxCapacity, so this assignment stores the same
        // value.
        this.CurrentCapacity = this.maxCapacity;
    }
}
