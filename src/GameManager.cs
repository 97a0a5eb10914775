/*
 * Sets up the level once at scene start and then runs the money flow during play. Start reads the
 * level's JSON into a Stage and gives its missions, time limits and rewards to MissionManager. It
 * then sets the starting gold, turns on only the building slots listed, sets up the well,
 * warehouse, transporter and shop, and spawns the starting animals before showing the goals panel.
 * All gold changes pass through the Gold property. ConfirmShop charges up front and delivers after
 * shopObject.speed seconds, while ConfirmTransport takes the goods away at once and pays after
 * transporterObject.speed seconds.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Velmedex;

/// <summary>
/// Starts the level from Config/Level&lt;n&gt; and holds the gold, the shop and transport trips and the
/// moves to other scenes.
/// </summary>
public class GameManager : MonoBehaviour
{
    private Mapper mapper;
    /// <summary>
    /// Backing field of Gold; write through the property so that listeners and missions see each
    /// change.
    /// </summary>
    private int gold;
    public List<ItemObject> shopItems = new List<ItemObject>();
    public bool transportationInProgress;
    public GameObject ConfirmingUPBuilding;
    public int elixirsUsed;
    /// <summary>
    /// Kept from Start so the trip coroutines can read the level and the speed.
    /// </summary>
    private TransporterObject transporterObject;
    private ShopObject shopObject;

    /// <summary>
    /// Every change is announced through EventManager and moves the coin goals.
    /// </summary>
    public int Gold
    {
        get { return gold; }
        set
        {
            gold = value;
            EventManager.TrigOnMoneyChange(gold);
            // The gold total is passed as the mission quantity, with -1 as the item type.
            mapper.missionManager.ActionDone(MissionAction.Gold, -1, gold);
        }
    }

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
    }

    void Start()
    {
        GlobalScript global = GlobalScript.Instance;
        // The level's resource path is Config/Level plus the level number, for example
        // Config/Level3 for level 3.
        TextAsset levelFile = Resources.Load("Config/Level" + global.levelNumber) as TextAsset;
        Stage stage = JsonConvert.DeserializeObject<Stage>(levelFile.text);

        MissionManager missionManager = mapper.missionManager;
        List<MissionObject> missions = new List<MissionObject>();
        foreach (Mission mission in stage.missions)
        {
            // The file stores each action as an int, which is cast here to MissionAction.
            missions.Add(new MissionObject((MissionAction)mission.action, mission.type, mission.quantity));
        }
        missionManager.missions = missions;
        missionManager.goldTime = stage.goldTime;
        missionManager.silverTime = stage.silverTime;
        missionManager.bronzeTime = stage.bronzeTime;
        missionManager.goldRewards = stage.goldGems;
        missionManager.silverRewards = stage.silverGems;
        missionManager.bronzeRewards = stage.bronzeGems;
        missionManager.finishRewards = stage.finisheGems;
        // For a level never finished, the saved best time is int.MaxValue.
        missionManager.bestTime = global.levelObject.bestTime;

        // Set through the property so buttons and gold missions receive the starting amount.
        Gold = stage.initialGold;

        // A slot without a building in the file stays empty.
        foreach (BuildingScript building in mapper.buildings)
        {
            building.gameObject.SetActive(false);
        }
        foreach (StatBatiment stat in stage.buildings)
        {
            // stat.id indexes mapper.buildings directly, so every id in the file must be a valid
            // slot index.
            mapper.buildings[stat.id].gameObject.SetActive(true);
            mapper.buildings[stat.id].SetUp(new BuildingObject((BuildingType)stat.type, stat.level, stat.maxLevel, stat.id));
        }
        mapper.waterwellScript.SetUp(new WaterwellObject(stage.waterwell.level, stage.waterwell.maxLevel));
        mapper.warehouseScript.SetUp(new WarehouseObject(stage.warehouse.level, stage.warehouse.maxLevel));
        transporterObject = new TransporterObject(stage.transporter.level, stage.transporter.maxLevel);
        mapper.transporterScript.SetUp(transporterObject);
        shopObject = new ShopObject(stage.shop.level, stage.shop.maxLevel);
        mapper.shopScript.SetUp(shopObject);

        shopItems = new List<ItemObject>();
        foreach (int itemType in stage.shopItems)
        {
            shopItems.Add(new ItemObject((ItemType)itemType));
        }
        // Birds are optional in the file. Each entry is a spawn time added to the birds manager's
        // list.
        if (stage.birds != null)
        {
            foreach (int time in stage.birds)
            {
                mapper.birdsManager.birdsInitTime.Add(time);
            }
        }

        // The static flags are reset on every start because static fields outlive the scene.
        // RandomProduct runs only when this level is the second entry of specialLevels.
        AddAnimalsPanel.isSpecialLevel = global.levelObject.type == LevelType.SPECIAL;
        AnimalObject.specialLevel2 = false;
        if (AddAnimalsPanel.isSpecialLevel && global.specialLevels.Length > 1 && global.specialLevels[1] == global.levelNumber)
        {
            AnimalObject.RandomProduct();
        }

        foreach (Animal animal in stage.initAnimals)
        {
            // Dog entries always spawn as Dog1 through the dogs manager; every other type goes to
            // the animals manager.
            if (animal.type == (int)AnimalType.Dog)
                mapper.dogsManager.initAnimals(DogType.Dog1, animal.quantity);
            else
                mapper.animalsManager.initAnimals((AnimalType)animal.type, animal.quantity);
        }

        mapper.panelGoalsScript.SetUpPanel();
        mapper.panelGoalsScript.ShowUi();
        Tutorial.Instance.Init(global.levelNumber);
        SoundManager.PlayMusic(MFX.Farm, true);
    }

    void OnDestroy()
    {
        // Leaving or reloading the game scene drops the listeners of its buildings and lets time
        // run again.
        EventManager.Reset();
        Resume();
    }

    public bool DecreaseGold(int amount)
    {
        // Refuses without charging when gold is short. With 50 gold, an amount of 80 returns false
        // and gold stays 50, while an amount of 50 leaves 0.
        if (amount > Gold)
            return false;
        Gold -= amount;
        return true;
    }

    public void Pause()
    {
        // A timeScale of 0 freezes movement driven by deltaTime and also WaitForSeconds, so trips
        // in progress stop too.
        Time.timeScale = 0;
    }

    public void Resume()
    {
        Time.timeScale = 1;
    }

    public void TrackActions(string action)
    {
        Debug.Log("track: " + action);
    }

    /// <summary>
    /// Pays the goods in the shop slots, closes the panel and sends the plane; they are dropped
    /// when it comes back.
    /// </summary>
    public void ConfirmShop()
    {
        ShopScript shop = mapper.shopScript;
        Dictionary<ItemType, int> items = new Dictionary<ItemType, int>();
        int price = 0;
        // Quantities of one type across several slots are summed. Slots holding 3 and 2 of the
        // same type give 5, and the price adds item.price times each slot's quantity.
        for (int i = 0; i < shop.slots.Length; i++)
        {
            ItemObject item = shop.GetItemByPosition(i);
            if (item != null)
            {
                int quantity = shop.GetItemQuantityByPosition(i);
                items[(ItemType)item.type] = (items.ContainsKey((ItemType)item.type) ? items[(ItemType)item.type] : 0) + quantity;
                price += item.price * quantity;
            }
        }
        // Empty slots or too little gold stop here, before the panel closes or the plane leaves.
        if (items.Count == 0 || !DecreaseGold(price))
            return;
        mapper.panelShopScript.Cancel(false);
        TrackActions("buy*" + price);
        StartCoroutine(ShopTrip(items));
    }

    private IEnumerator ShopTrip(Dictionary<ItemType, int> items)
    {
        // The level is read once, so Send and Recall get the same value.
        int level = shopObject.Level;
        mapper.planeShop.EngineOn();
        mapper.planeShop.Send(level);
        yield return new WaitForSeconds(shopObject.speed);
        mapper.collectableItemsManager.InitShopItems(items);
        mapper.planeShop.Recall(level);
        mapper.planeShop.EngineOff();
        // The shop slots are cleared only after the goods have been dropped.
        mapper.shopScript.Reset();
    }

    /// <summary>
    /// Takes the goods and animals in the transporter slots off the farm and sails the boat; their
    /// value is paid when it returns.
    /// </summary>
    public void ConfirmTransport()
    {
        TransporterScript transporter = mapper.transporterScript;
        // Nothing is sold while TransportFree reports false.
        if (!mapper.panelWarehouseScript.TransportFree())
            return;
        int value = 0;
        for (int i = 0; i < transporter.slots.Length; i++)
        {
            ItemObject item = transporter.GetItemByPosition(i);
            if (item == null)
                continue;
            int quantity = transporter.GetItemQuantityByPosition(i);
            value += item.value * quantity;
            // DogObject is checked first so that dogs are removed by the dogs manager.
            if (item is DogObject)
                mapper.dogsManager.RemoveDogsGameObjects((AnimalObject)item, quantity);
            else if (item is AnimalObject)
                mapper.animalsManager.RemoveAnimalsGameObjects((AnimalObject)item, quantity);
            else
                mapper.warehouseScript.RemoveItems(item, quantity);
        }
        // A total value of 0, as when every slot is empty, sends no boat.
        if (value == 0)
            return;
        Tutorial.Instance.ActionDone(ActionType.SELL);
        // Stays true, with the sell panel disabled, until TransportTrip pays out.
        transportationInProgress = true;
        mapper.panelWarehouseScript.Cancel();
        mapper.panelWarehouseScript.PanelSellEnable(false);
        TrackActions("sell*" + value);
        StartCoroutine(TransportTrip(value));
    }

    private IEnumerator TransportTrip(int value)
    {
        int level = transporterObject.Level;
        mapper.boatTransport.Send(level);
        yield return new WaitForSeconds(transporterObject.speed);
        mapper.boatTransport.Recall(level);
        // Payment goes through Gold, so money listeners and gold missions update when the boat
        // returns.
        Gold += value;
        transportationInProgress = false;
        mapper.panelWarehouseScript.PanelSellEnable(true);
        mapper.transporterScript.Reset();
    }

    public void GoToMap()
    {
        GlobalScript.Instance.LoadMap();
    }

    public void RestartLevel()
    {
        // Reloading runs Start again with the same level number, and OnDestroy first clears the
        // listeners and restores time.
        SceneManager.LoadScene("Game");
    }

    public void NextLevel()
    {
        // The reload then reads the next level's Config file.
        GlobalScript.Instance.levelNumber++;
        SceneManager.LoadScene("Game");
    }
}
