/*
 * Base record for any item: a type number plus transport space, warehouse space, value, price,
 * lifelength and warehouse colour, filled from a per-type table in the constructor. Equality and
 * hashing use only the type number, so two ItemObject instances of the same type act as one key in
 * dictionaries and sets whatever their other fields hold.
 */
using Facebook.Unity;
using UnityEngine;

public class ItemObject {

    /// <summary>
    /// AnimalObject, BirdObject and DogObject store their own enum values here, so Equals can match
    /// objects of different classes whose numbers coincide.
    /// </summary>
    public int type; //enum ItemType (cast)
    public float spaceTransport;
    public float spaceWarehouse;
    public int value;
    public int price;
    public int lifelength;
    
    public Color32 warehouseColor;

    /// <summary>
    /// Unlike the typed constructor's default case, this one sets lifelength to 8 and the colour to
    /// black.
    /// </summary>
    public ItemObject() {
        this.type = 0;
        this.spaceTransport = 0;
        this.spaceWarehouse = 0;
        this.value = 0;
        this.price = 0;
        this.warehouseColor = Color.black;
        this.lifelength = 8;
    }

    /// <summary>
    /// For priced types the price is always twice the value, e.g. Cheese 1500 and 3000; Egg, Meat
    /// and Milk set no price and keep 0.
    /// </summary>
    public ItemObject(ItemType type)
    {
        this.type = (int) type;

        switch (type)
        {
                
            case ItemType.Egg:
                this.spaceTransport = 1;
                this.spaceWarehouse = 0.8f;
                value = 10;
                lifelength = 8;
                warehouseColor = Color.gray;
                break;
            case ItemType.Meat:
                this.spaceTransport = 1;
                spaceWarehouse = 1.6f;
                value = 100;
                lifelength = 9;
                warehouseColor = Color.blue;
                break;
            case ItemType.Milk:
                this.spaceTransport = 2;
                // Milk takes 1.2 * 4 = 4.8 warehouse space.
                spaceWarehouse = 1.2f*4;
                value = 1000;
                lifelength = 10;
                warehouseColor = Color.cyan;
                break;
            case ItemType.Dough:
                this.spaceTransport = 2;
                spaceWarehouse = 3.2f;
                value = 50;
                price = 100;
                lifelength = 12;
                warehouseColor = Color.grey;
                break;
            case ItemType.Bacon:
                this.spaceTransport = 1;
                spaceWarehouse = 1.6f;
                value = 400;
                price = 800;
                lifelength = 12;
                warehouseColor = Color.magenta;
                break;
            case ItemType.Cheese:
                this.spaceTransport = 2;
                spaceWarehouse = 4f;
                value = 1500;
                price = 3000;
                lifelength = 13;
                warehouseColor = Color.green;
                break;
            case ItemType.Pizza:
                this.spaceTransport = 1.5f;
                this.spaceWarehouse = 4f;
                value = 100;
                price = 200;
                lifelength = 14;
                warehouseColor = Color.white;
                break;
            case ItemType.CheeseCake:
                this.spaceTransport = 2;
                spaceWarehouse = 2.4f;
                value = 2500;
                price = 5000;
                lifelength = 14;
                warehouseColor = Color.white;
                break;
            case ItemType.Burger:
                this.spaceTransport = 10.00f;
                spaceWarehouse = 1.2f;
                value = 10000;
                price = 20000;
                lifelength = 15;
                warehouseColor = Color.white;
                break;
            case ItemType.Tomat:
                this.spaceTransport = 2;
                spaceWarehouse = 1.2f;
                value = 10;
                this.price = 20;
                lifelength = 8;
                warehouseColor = Color.yellow;
                break;
            case ItemType.Strawberry:
                this.spaceTransport = 2;
                this.spaceWarehouse = 2.4f;
                value = 15;
                this.price = 30;
                lifelength = 8;
                warehouseColor = Color.white;
                break;
            case ItemType.Suger:
                this.spaceTransport = 1;
                this.spaceWarehouse = 1.6f;
                value = 35;
                this.price = 70;
                lifelength = 8;
                warehouseColor = Color.white;
                break;
            case ItemType.Lettuce:
                spaceTransport = 2;
                this.spaceWarehouse = 1.6f;
                value = 400;
                price = 800;
                lifelength = 8;
                warehouseColor = Color.white;
                break;
            // Unknown types keep every field at its default: zero space, value, price and
            // lifelength, and a zero Color32 colour.
            default:
                break;
        }
    }

    // Override standard comparer
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        ItemObject p = obj as ItemObject;
        // The cast to object makes the null check a reference check that no == overload can
        // change.
        if ((object)p == null)
        {
            return false;
        }
        return Equals(p);
    }
    public bool Equals(ItemObject item)
    {
        if ((object)item == null)
        {
            return false;
        }
        // Only the type number is compared; space, value, price and colour are ignored.
        return (item.type == this.type);
    }

    // Override standard getHashCode of System.Object: the type alone, as Equals compares
    public override int GetHashCode()
    {
        int hash = 13;
        // int.GetHashCode returns the int itself, so type 3 hashes to 13 * 7 + 3 = 94.
        hash = (hash * 7) + type.GetHashCode();
        return hash;
    }
}
