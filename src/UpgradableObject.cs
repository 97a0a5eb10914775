using UnityEngine;

/// <summary>
/// The base class for anything with levels. It holds the current level, the cap, the next upgrade
/// price and the speed.
/// </summary>
public class UpgradableObject {

    private int _level;
    public int levelMax;

    public int price;

    public float speed;
    
    public UpgradableObject()
    {
    }

    public UpgradableObject(int level, int maxLevel) : this()
    {
        this.Level = level;
        this.levelMax = maxLevel;
    }

    /// <summary>
    /// The setter calls LevelUpdated, so the subclass tables follow every level change.
    /// </summary>
    public int Level{
        get{ return _level; }
        set
        {
            _level = value;
            LevelUpdated();
        }
    }
    
    /// <summary>
    /// The default price formula: level 2 costs 100 + 50×2 = 200.
    /// </summary>
    public virtual int GetPriceByLevel(int level)
    {
        return 100 + 50 * level;
    }

    protected virtual void LevelUpdated()
    {

    }



}
