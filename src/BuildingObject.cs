/*
 * Describes a production building: SetUp picks its recipe (input item counts, output item and
 * switch cost) from the building type, and InitByLevel picks speed, batch size and next-level
 * price from the level. Setting Level through the UpgradableObject base calls LevelUpdated, which
 * reruns InitByLevel, so level stats follow the current level. Prices depend on both type and
 * level through GetPriceByLevel, so the type must be set before the price is computed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingObject : UpgradableObject {

    public BuildingType type;

    public int position;

    public int maxItemsToCraft;

    /// <summary>
    /// Maps each required input item type to its count; a burger machine, for example, lists four
    /// inputs at 1 each.
    /// </summary>
    public Dictionary<ItemType, int> itemsInput;

    public ItemType producedItemType;

    public int switchCost;

    /// <summary>
    /// Assigning Level runs InitByLevel(0) through LevelUpdated, which falls to the default case
    /// and sets maxItemsToCraft to 1; the next line sets it back to 0.
    /// </summary>
    public BuildingObject() {
        itemsInput = new Dictionary<ItemType, int>();
        this.Level = 0;
        this.maxItemsToCraft = 0;
    }

    /// <summary>
    /// The base constructor sets Level before SetUp runs, so the first InitByLevel and price use
    /// the default building type; SetUp, the price line and the second InitByLevel redo them for
    /// the real type. For a DoughMachine at level 2 the final price is GetPriceByLevel(3) = 350.
    /// </summary>
    public BuildingObject(BuildingType buildingType, int level, int levelMax, int position = 0) : base(level, levelMax)
    {
        this.SetUp(buildingType);
        this.position = position;
        this.price = this.GetPriceByLevel(level + 1);
        this.InitByLevel(level);
    }

    /// <summary>
    /// Linear price from the current level, for example Level 2 gives 100 + 50 * 2 = 200.
    /// </summary>
    int GetPriceByLevelAndType()
    {
        return 100 + 50 * this.Level;
    }

    protected override void LevelUpdated()
    {
        base.LevelUpdated();
        this.InitByLevel(this.Level);
    }

    public void SetUp(BuildingType buildingType)
    {
        // A fresh dictionary is created, so calling SetUp again to change type drops the previous
        // recipe instead of adding to it.
        itemsInput = new Dictionary<ItemType, int>();
        this.type = buildingType;
        switch (buildingType)
        {
            case (BuildingType.DoughMachine):
                itemsInput.Add(ItemType.Egg, 1);
                producedItemType = ItemType.Dough;
                // Only this case sets maxItemsToCraft, and InitByLevel overwrites it from the
                // level when run after SetUp.
                maxItemsToCraft = 1;
                switchCost = 1000;
                break;
            case (BuildingType.BaconMachine):
                itemsInput.Add(ItemType.Meat, 1);
                producedItemType = ItemType.Bacon;
                switchCost = 1500;
                break;
            case (BuildingType.CheeseMachine):
                itemsInput.Add(ItemType.Milk, 1);
                producedItemType = ItemType.Cheese;
                switchCost = 2000;
                break;
            case (BuildingType.PizzaMachine):
                itemsInput.Add(ItemType.Dough, 1);
                itemsInput.Add(ItemType.Tomat, 1);
                producedItemType = ItemType.Pizza;
                switchCost = 2000;
                break;
            case (BuildingType.CheeseCakeMachine):
                itemsInput.Add(ItemType.Cheese, 1);
                itemsInput.Add(ItemType.Strawberry, 1);
                producedItemType = ItemType.CheeseCake;
                switchCost = 3000;
                break;
            case (BuildingType.BurgerMachine):
                itemsInput.Add(ItemType.Dough, 1);
                itemsInput.Add(ItemType.Cheese, 1);
                itemsInput.Add(ItemType.Bacon, 1);
                itemsInput.Add(ItemType.Lettuce, 1);
                producedItemType = ItemType.Burger;
                switchCost = 3000;
                break;
            // An unknown type leaves the recipe empty and keeps the previous producedItemType and
            // switchCost.
            default:
                break;
        }
    }

    public void InitByLevel(int level)
    {
        // Speed falls from 16 at level 1 to 9 at level 5 while the batch size rises from 1 to 5;
        // any other level, including 0, gets the level 1 values.
        switch (level)
        {
            case 1:
                speed = 16f;
                maxItemsToCraft = 1;
                break;
            case 2:
                speed = 15f;
                maxItemsToCraft = 2;
                break;
            case 3:
                speed = 14f;
                maxItemsToCraft = 3;
                break;
            case 4:
                speed = 12f;
                maxItemsToCraft = 4;
                break;
            case 5:
                speed = 9f;
                maxItemsToCraft = 5;
                break;
            default:
                speed = 16f;
                maxItemsToCraft = 1;
                break;
        }
        // Reads the Level property rather than the parameter, so the price is that of the level
        // after the current one; a level 5 building asks for level 6 and gets 0.
        price = GetPriceByLevel(Level + 1);
    }

    public override int GetPriceByLevel(int level)
    {
        // Each type has its own five-step table; a type or level without an entry falls through to
        // return 0, for example CheeseMachine level 4 gives 6000 and level 6 gives 0.
        switch (type)
        {
            case (BuildingType.DoughMachine):
                switch (level)
                {
                case 1:
                    return 150;
                case 2:
                    return 250;
                case 3:
                    return 350;
                case 4:
                    return 450;
                case 5:
                    return 550;
                }
                break;
            case (BuildingType.BaconMachine):
                switch (level)
                {
                    case 1:
                        return 1500;
                    case 2:
                        return 2500;
                    case 3:
                        return 3500;
                    case 4:
                        return 4500;
                    case 5:
                        return 5500;
                }
                break;
            case (BuildingType.CheeseMachine):
                switch (level)
                {
                    case 1:
                        return 3000;
                    case 2:
                        return 4000;
                    case 3:
                        return 5000;
                    case 4:
                        return 6000;
                    case 5:
                        return 7000;
                }
                break;
            case (BuildingType.PizzaMachine):
                switch (level)
                {
                    case 1:
                        return 200;
                    case 2:
                        return 200;
                    case 3:
                        return 300;
                    case 4:
                        return 400;
                    case 5:
                        return 500;
                }
                break;
            case (BuildingType.CheeseCakeMachine):
                switch (level)
                {
                    case 1:
                        return 5000;
                    case 2:
                        return 6000;
                    case 3:
                        return 7000;
                    case 4:
                        return 8000;
                    case 5:
                        return 9000;
                }
                break;
            case (BuildingType.BurgerMachine):
                switch (level)
                {
                    case 1:
                        return 6000;
                    case 2:
                        return 7000;
                    case 3:
                        return 8000;
                    case 4:
                        return 9000;
                    case 5:
                        return 9800;
                }
                break;
            default:
                break;
        }
        return 0;
    }
}
