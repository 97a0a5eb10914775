/*
 * Each prefab getter turns a type code into an array index by subtracting the first enum value of
 * its range, so each array's order must follow its enum's order. GetWarehouseSpriteByType picks
 * the range from the raw number, then reads the chosen prefab's warehouseImg child. Nothing here
 * fills the arrays or references, so they must be set before any getter runs.
 */
using UnityEngine;

/// <summary>
/// Sits on the main camera and holds the game scene's references, so scripts reach each other
/// through Camera.main. Prefab arrays are indexed by type: goods by ItemType, animals from 100,
/// birds from 200, dogs from 300.
/// </summary>
public class Mapper : MonoBehaviour
{
    public GameManager gameManager;
    public MissionManager missionManager;
    public AnimalsManager animalsManager;
    public DogsManager dogsManager;
    public BirdsManager birdsManager;
    public CollectableItemsManager collectableItemsManager;
    public WarehouseScript warehouseScript;
    public WaterwellScript waterwellScript;
    public TransporterScript transporterScript;
    public ShopScript shopScript;
    public BuildingScript[] buildings;
    public GrassManagerScript grassManagerScript;
    public PanelShopScript panelShopScript;
    public PanelWarehouseScript panelWarehouseScript;
    public PanelGoalsScript panelGoalsScript;
    public PanelResultsScript panelResultsScript;
    public PanelUpgradeConfirmationScript panelUpgradeConfirmationScript;
    public AddAnimalsPanel panelAddAnimalsScript;
    public TimePanelScript timePanelScript;
    public StopTimeScript stopTimeScript;
    public PostScript postScript;
    public AnimalArea animalArea;
    public planeShop planeShop;
    public boatTransport boatTransport;

    public Transform birdsInitPos;
    public RectTransform shopItemInitPos;
    /// <summary>
    /// Parent that ItemScript passes to ObjectPool.PushToPool, so spoiled and collected goods wait
    /// under it.
    /// </summary>
    public Transform pool;
    public GameObject cage;
    public Sprite coin;
    public Sprite elixir;

    public GameObject[] itemPrefabs;
    public GameObject[] animalPrefabs;
    public GameObject[] birdPrefabs;
    public GameObject[] dogPrefabs;
    public Sprite[] waterwellSprites;
    public Sprite[] warehouseSprites;

    public GameObject GetPrefabByItemType(ItemType itemType)
    {
        // ItemType values index the array directly, so Shop and Dough, both 9, get the same
        // prefab, and covering every member needs at least 29 entries (Ketchup is 28).
        return itemPrefabs[(int)itemType];
    }

    public GameObject GetPrefabByAnimalType(AnimalType animalType)
    {
        // Chicken's prefab sits at index 0, and each later AnimalType value is one slot further
        // on.
        return animalPrefabs[(int)animalType - (int)AnimalType.Chicken];
    }

    public GameObject GetPrefabByBirdType(BirdType birdType)
    {
        return birdPrefabs[(int)birdType - (int)BirdType.Bird1];
    }

    public GameObject GetPrefabByDogType(DogType dogType)
    {
        return dogPrefabs[(int)dogType - (int)DogType.Dog1];
    }

    /// <summary>
    /// The warehouse picture of any type: dogs from 300, birds from 200, animals from 100, goods
    /// below, the coin for -1.
    /// </summary>
    public Sprite GetWarehouseSpriteByType(int type)
    {
        GameObject prefab;
        // Ranges are tested from the top down: 205 fails the 300 test, passes the 200 test and
        // reads birdPrefabs[205 - Bird1]; any negative number, not only -1, returns the coin.
        if (type >= 300)
            prefab = GetPrefabByDogType((DogType)type);
        else if (type >= 200)
            prefab = GetPrefabByBirdType((BirdType)type);
        else if (type >= 100)
            prefab = GetPrefabByAnimalType((AnimalType)type);
        else if (type >= 0)
            prefab = GetPrefabByItemType((ItemType)type);
        else
            return coin;
        // FindChild returns null when no child has that name, so a prefab lacking warehouseImg
        // throws here.
        return prefab.transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
    }

    public Sprite GetSpriteByWaterwellLevel(int level)
    {
        // The level is the index itself, so level 0 reads element 0 and a level past the array's
        // end throws.
        return waterwellSprites[level];
    }

    public Sprite GetSpriteByWarehouseLevel(int level)
    {
        return warehouseSprites[level];
    }
}
