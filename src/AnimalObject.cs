/*
 * Builds animal data records whose stats come from a per-species table in the constructor, and
 * lets one static switch remap what each species produces. RandomProduct sets the shared
 * specialLevel2 flag and fills a static species-to-product table, and every AnimalObject
 * constructed afterwards reads that table instead of the fixed egg, meat and milk products. The
 * product is read only in the constructor, so the remap applies to animals created later, not to
 * ones already built.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalObject : ItemObject
{
    public ItemType product;

    public float productionTime;
    public float lifeMax;

    public float hangerSpeed;
    public float regenSpeed;
    public float eatSpeed;

    public AnimalObject() { }

    public AnimalObject(AnimalType animalType)
    {
        this.type = (int) animalType; // cast enum AnimalType in int

        // Types outside the three cases leave every stat, product included, at its default of
        // zero.
        switch (animalType)
        {
            case AnimalType.Chicken:
                // Indexing the table throws KeyNotFoundException for an absent key, so
                // RandomProduct must have run before an animal is built while specialLevel2 is
                // true.
                product = (specialLevel2) ? specialProducts[animalType] : ItemType.Egg;
                productionTime = 15;
                lifeMax = 100;
                price = 100;
                value = 50;
                spaceTransport = 2f;
                eatSpeed = 4.16f;
                regenSpeed = 7.3f;
                hangerSpeed = 5.88f;
                break;
            case AnimalType.Pig:
                product = (specialLevel2) ? specialProducts[animalType] : ItemType.Meat;
                productionTime = 20;
                lifeMax = 100;
                price = 1000;
                value = 500;
                spaceTransport = 5f;
                eatSpeed = 4.76f;
                regenSpeed = 6f;
                hangerSpeed = 6.25f;
                break;
            case AnimalType.Cow:
                product = (specialLevel2) ? specialProducts[animalType] : ItemType.Milk;
                productionTime = 21;
                lifeMax = 100;
                price = 10000;
                value = 5000;
                spaceTransport = 10f;
                eatSpeed = 5.88f;
                regenSpeed = 5.5f;
                hangerSpeed = 6.66f;
                break;
            default:
                break;
        }
    }

    // special level 2 stuff
    public static bool specialLevel2 = false;
    private static Dictionary<AnimalType, ItemType> specialProducts = new Dictionary<AnimalType, ItemType>();
    
    public static void RandomProduct()
    {
        specialLevel2 = true;
        Debug.Log("randomProducts");
        // Random.Range with int arguments excludes the upper bound, so sw is 0 or 1 and each of
        // the two mappings is picked with equal odds.
        int sw = Random.Range(0, 2);
        // The table is cleared first, so a second call starts from an empty table.
        specialProducts.Clear();
        if (sw == 0)
        {
            specialProducts.Add(AnimalType.Pig, ItemType.Milk);
            specialProducts.Add(AnimalType.Chicken, ItemType.Meat);
            specialProducts.Add(AnimalType.Cow, ItemType.Egg);
        }
        else
        {
            specialProducts.Add(AnimalType.Pig, ItemType.Egg);
            specialProducts.Add(AnimalType.Chicken, ItemType.Milk);
            specialProducts.Add(AnimalType.Cow, ItemType.Meat);
        }
    }
}
