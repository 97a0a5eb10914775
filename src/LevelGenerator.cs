/*
 * Editor panel that turns typed level settings into a Velmedex Stage, writes it as indented JSON
 * to Assets/Resources/Config/Level{n}.txt, and reads it back into the same fields. Save gathers
 * each section through its own Get method, and each of these skips blank, non-numeric or
 * non-positive entries. Load fetches the text through Resources, and ShowConfig writes the values
 * back into the input fields. Both directions take the level number from GlobalScript, so saving
 * and loading must happen while it points at the same level. Load shows the panel and Close hides
 * it, both by scale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.IO;
using Velmedex;

public class LevelGenerator : MonoBehaviour {
    public InputField goldTime;
    public InputField silverTime;
    public InputField bronzeTime;
    public InputField goldGems;
    public InputField silverGems;
    public InputField bronzeGems;
    public InputField finishGems;
    public InputField initGold;
    public InputField chicken;
    public InputField pig;
    public InputField cow;
    public InputField dog;
    public InputField mis_1;
    public InputField mis_2;
    public InputField mis_3;
    public InputField mis_4;
    public Text mis_id_1;
    public Text mis_id_2;
    public Text mis_id_3;
    public Text mis_id_4;
    /// <summary>
    /// Bird timer fields; GetBirds reads them in order, and ShowConfig refills them starting at
    /// index 0.
    /// </summary>
    public InputField[] corbeau;
    /// <summary>
    /// batLevel and batMaxLevel are indexed by building slot: 0–5 feed the building list, 0–9 the
    /// conditions, and each ItemType value cast to int selects a fixed building or machine, so both
    /// arrays must be long enough for every one of these indices.
    /// </summary>
    public InputField[] batLevel;
    public InputField[] batMaxLevel;
    /// <summary>
    /// The dropdowns are written only by ShowConfig, through IdToCaption; Save takes mission types
    /// from the mis_id texts instead.
    /// </summary>
    public Dropdown misCap1;
    public Dropdown misCap2;
    public Dropdown misCap3;
    public Dropdown misCap4;


    public void Save()
    {
        Stage stageconfig = new Stage();
        stageconfig.buildings = GetStatBatiment();
        stageconfig.waterwell = GetStatBatimentFix((int)ItemType.WaterWell);
        stageconfig.warehouse = GetStatBatimentFix((int)ItemType.WareHousHangar);
        stageconfig.transporter = GetStatBatimentFix((int)ItemType.Transporter);
        stageconfig.shop = GetStatBatimentFix((int)ItemType.Shop);
        stageconfig.shopItems = GetShopItems();

        stageconfig.birds = GetBirds();
        stageconfig.missions = GetMissions();
        stageconfig.initAnimals = GetAnimals();
        // On failure TryParse writes 0 into the out field, so a blank or non-numeric box is saved
        // as 0.
        int.TryParse(initGold.text, out stageconfig.initialGold);
        int.TryParse(goldTime.text, out stageconfig.goldTime);
        int.TryParse(silverTime.text, out stageconfig.silverTime);
        int.TryParse(bronzeTime.text, out stageconfig.bronzeTime);
        int.TryParse(goldGems.text, out stageconfig.goldGems);
        int.TryParse(silverGems.text, out stageconfig.silverGems);
        int.TryParse(bronzeGems.text, out stageconfig.bronzeGems);
        int.TryParse(finishGems.text, out stageconfig.finisheGems);
        stageconfig.conditions = GetConditions();


        string Config = JsonConvert.SerializeObject(stageconfig, Formatting.Indented);
        // In the Unity editor, relative paths resolve against the project folder, and
        // FileMode.Create overwrites an existing file for this level.
        string pathWrite = "Assets/Resources/Config/Level" + GlobalScript.Instance.levelNumber + ".txt";

        using (FileStream fs = new FileStream(pathWrite, FileMode.Create))
        {
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.Write(Config);
            }
        }
    }
    StatBatiment[] GetStatBatiment()
    {
        List<StatBatiment> statList = new List<StatBatiment>();
        int maxLevel = 0;
        // Only slots 0–5 become StatBatiment entries, with id and type both set to the slot. For
        // example, max "3" and level "1" in slot 2 give {id 2, type 2, level 1, maxLevel 3}, while
        // a blank or 0 max drops the slot.
        for (int i = 0; i < 6; i++)
        {
            maxLevel = 0;
            if (int.TryParse(batMaxLevel[i].text, out maxLevel) && maxLevel > 0)
            {
                StatBatiment stat = new StatBatiment();
                stat.id = i;
                stat.type = i;
                int.TryParse(batLevel[i].text, out stat.level);
                int.TryParse(batMaxLevel[i].text, out stat.maxLevel);
                statList.Add(stat);
            }
        }
        return statList.ToArray();
    }
    /// <summary>
    /// A fixed building is always written, even when its boxes are empty; it then carries level 0
    /// and maxLevel 0.
    /// </summary>
    StatBtimentFix GetStatBatimentFix(int id)
    {
        StatBtimentFix stat = new StatBtimentFix();
        int.TryParse(batLevel[id].text, out stat.level);
        int.TryParse(batMaxLevel[id].text, out stat.maxLevel);
        return stat;
    }
    int[] GetShopItems()
    {
        List<int> itemList = new List<int>();
        int maxLevel = 0;
        // A machine counts as present when its max level is positive, and its product is then sold
        // in the shop. The order is fixed: with only DoughMachine and ToastMachine set, the result
        // is [Dough, Toast].
        if (int.TryParse(batMaxLevel[(int)ItemType.DoughMachine].text, out maxLevel) && maxLevel > 0)
        {
            itemList.Add((int)ItemType.Dough);
            maxLevel = 0;
        }
        if (int.TryParse(batMaxLevel[(int)ItemType.BreadMachine].text, out maxLevel) && maxLevel > 0)
        {
            itemList.Add((int)ItemType.Bread);
            maxLevel = 0;
        }
        if (int.TryParse(batMaxLevel[(int)ItemType.ToastMachine].text, out maxLevel) && maxLevel > 0)
        {
            itemList.Add((int)ItemType.Toast);
            maxLevel = 0;
        }
        return itemList.ToArray();
    }
    int[] GetBirds()
    {
        List<int> birdList = new List<int>();
        int time = 0;

        // Field order is kept and blank, zero or negative times are dropped, so later entries
        // shift down. For example, "30", "" and "45" save as [30, 45], and on load 45 lands in the
        // second field.
        foreach (InputField bird in corbeau)
        {
            time = 0;
            if (int.TryParse(bird.text, out time) && time > 0)
            {
                birdList.Add(time);
            }
        }
        return birdList.ToArray();
    }
    Mission[] GetMissions()
    {
        List<Mission> misList = new List<Mission>();
        int quantity = 0;
        // Each slot needs a positive quantity and a type text other than "-1"; a non-numeric type
        // text still passes this test and is saved as type 0.
        if (int.TryParse(mis_1.text, out quantity) && quantity > 0 && mis_id_1.text != "-1")
        {
            Mission mis = new Mission();
            mis.quantity = quantity;            
            int.TryParse(mis_id_1.text, out mis.type);
            // Only the four animal types get the Have action; every other type keeps the Mission
            // default for action.
            if (mis.type == (int)AnimalType.Chicken || mis.type == (int)AnimalType.Cow || mis.type == (int)AnimalType.Pig || mis.type == (int)AnimalType.Dog)
            {
                mis.action = (int)MissionAction.Have;
            }
            misList.Add(mis);
            quantity = 0;
        }
        if (int.TryParse(mis_2.text, out quantity) && quantity > 0 && mis_id_2.text != "-1")
        {
            Mission mis = new Mission();
            mis.quantity = quantity;
            int.TryParse(mis_id_2.text, out mis.type);
            if (mis.type == (int)AnimalType.Chicken || mis.type == (int)AnimalType.Cow || mis.type == (int)AnimalType.Pig || mis.type == (int)AnimalType.Dog)
            {
                mis.action = (int)MissionAction.Have;
            }
            misList.Add(mis);
            quantity = 0;
        }
        if (int.TryParse(mis_3.text, out quantity) && quantity > 0 && mis_id_3.text != "-1")
        {
            Mission mis = new Mission();
            mis.quantity = quantity;
            int.TryParse(mis_id_3.text, out mis.type);
            if (mis.type == (int)AnimalType.Chicken || mis.type == (int)AnimalType.Cow || mis.type == (int)AnimalType.Pig || mis.type == (int)AnimalType.Dog)
            {
                mis.action = (int)MissionAction.Have;
            }
            misList.Add(mis);
            quantity = 0;
        }
        if (int.TryParse(mis_4.text, out quantity) && quantity > 0 && mis_id_4.text != "-1")
        {
            Mission mis = new Mission();
            mis.quantity = quantity;
            int.TryParse(mis_id_4.text, out mis.type);
            if (mis.type == (int)AnimalType.Chicken || mis.type == (int)AnimalType.Cow || mis.type == (int)AnimalType.Pig || mis.type == (int)AnimalType.Dog)
            {
                mis.action = (int)MissionAction.Have;
            }
            misList.Add(mis);
            quantity = 0;
        }
        return misList.ToArray();
    }
    Animal[] GetAnimals()
    {
        List<Animal> aniList = new List<Animal>();
        int quantity = 0;
        // Animals with a 0 or blank count are left out, so after Load their fields keep whatever
        // text they already held.
        if (int.TryParse(chicken.text, out quantity) && quantity > 0)
        {
            Animal ani = new Animal();
            ani.quantity = quantity;
            ani.type = (int)AnimalType.Chicken;
            aniList.Add(ani);
            quantity = 0;
        }
        if (int.TryParse(pig.text, out quantity) && quantity > 0)
        {
            Animal ani = new Animal();
            ani.quantity = quantity;
            ani.type = (int)AnimalType.Pig;
            aniList.Add(ani);
            quantity = 0;
        }
        if (int.TryParse(cow.text, out quantity) && quantity > 0)
        {
            Animal ani = new Animal();
            ani.quantity = quantity;
            ani.type = (int)AnimalType.Cow;
            aniList.Add(ani);
            quantity = 0;
        }
        if (int.TryParse(dog.text, out quantity) && quantity > 0)
        {
            Animal ani = new Animal();
            ani.quantity = quantity;
            ani.type = (int)AnimalType.Dog;
            aniList.Add(ani);
            quantity = 0;
        }
        return aniList.ToArray();
    }
    Condition[] GetConditions()
    {
        List<Condition> condList = new List<Condition>();
        int maxLevel = 0;
        // Conditions scan ten slots, four more than the building list, and use the max level as
        // the required level: max "2" in slot 7 gives {id 7, level 2}.
        for (int i = 0; i < 10; i++)
        {
            maxLevel = 0;
            if (int.TryParse(batMaxLevel[i].text, out maxLevel) && maxLevel > 0)
            {
                Condition cond = new Condition();
                cond.id = i;
                int.TryParse(batMaxLevel[i].text, out cond.level);
                condList.Add(cond);
            }
        }
        return condList.ToArray();
    }

    void LoadStat()
    {
        
    }

    public void Close()
    {
        // Hiding by zero scale leaves the object active, and every field keeps its text.
        transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Reads the level file through Resources, so it sees what Unity has imported, not necessarily
    /// a file just written by Save. A missing file leaves txt null and the fields as they are.
    /// </summary>
    public void Load()
    {
        // Resources paths are relative to a Resources folder and carry no extension, so this path
        // matches the file Save writes under Assets/Resources/Config.
        TextAsset txt = Resources.Load("Config/Level" + GlobalScript.Instance.levelNumber) as TextAsset;
        if (txt != null)
        {
            // Keys missing from the JSON leave Stage defaults in place: null for arrays and 0 for
            // ints.
            Stage loadConfig = JsonConvert.DeserializeObject<Stage>(txt.text);
            ShowConfig(loadConfig);
        }
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// initAnimals, missions and buildings must be present in the loaded Stage; birds is the only
    /// array checked for null.
    /// </summary>
    void ShowConfig(Stage st)
    {
        goldTime.text  = st.goldTime.ToString();
        silverTime.text  = st.silverTime.ToString();
        bronzeTime.text  = st.bronzeTime.ToString();
        goldGems.text  = st.goldGems.ToString();
        silverGems.text  = st.silverGems.ToString();
        bronzeGems.text  = st.bronzeGems.ToString();
        finishGems.text  = st.finisheGems.ToString();
        initGold.text  = st.initialGold.ToString();
        foreach (Animal ani in st.initAnimals)
        {
            if (ani.type == (int)AnimalType.Chicken)
            {
                chicken.text = ani.quantity.ToString();
            }
            if (ani.type == (int)AnimalType.Cow)
            {
                cow.text = ani.quantity.ToString();
            }
            if (ani.type == (int)AnimalType.Pig)
            {
                pig.text = ani.quantity.ToString();
            }
            if (ani.type == (int)AnimalType.Dog)
            {
                dog.text = ani.quantity.ToString();
            }
        }
        int i = 0;
        // Only the first four missions have fields; any further missions are counted but not
        // shown.
        foreach (Mission mis in st.missions)
        {
            if (i == 0)
            {
                mis_1.text = mis.quantity.ToString();
                misCap1.value = IdToCaption(mis.type);
            }
            if (i == 1)
            {
                mis_2.text = mis.quantity.ToString();
                misCap2.value = IdToCaption(mis.type);
            }
            if (i == 2)
            {
                mis_3.text = mis.quantity.ToString();
                misCap3.value = IdToCaption(mis.type);
            }
            if (i == 3)
            {
                mis_4.text = mis.quantity.ToString();
                misCap4.value = IdToCaption(mis.type);
            }
            i++;
        }
        foreach (StatBatiment building in st.buildings)
        {
            // building.id indexes the arrays directly, so every id in the file must fall within
            // batLevel and batMaxLevel.
            batLevel[building.id].text = building.level.ToString();
            batMaxLevel[building.id].text = building.maxLevel.ToString();
        }
        // The fixed buildings are written after the loop, so if a building id shares one of these
        // ItemType slots, the fixed value is the one shown.
        batLevel[(int)ItemType.WareHousHangar].text = st.warehouse.level.ToString();
        batMaxLevel[(int)ItemType.WareHousHangar].text = st.warehouse.maxLevel.ToString();

        batLevel[(int)ItemType.WaterWell].text = st.waterwell.level.ToString();
        batMaxLevel[(int)ItemType.WaterWell].text = st.waterwell.maxLevel.ToString();

        batLevel[(int)ItemType.Transporter].text = st.transporter.level.ToString();
        batMaxLevel[(int)ItemType.Transporter].text = st.transporter.maxLevel.ToString();

        batLevel[(int)ItemType.Shop].text = st.shop.level.ToString();
        batMaxLevel[(int)ItemType.Shop].text = st.shop.maxLevel.ToString();

        if(st.birds != null)
        {
            int index = 0;
            foreach (int bird in st.birds)
            {
                // Saved birds beyond the number of corbeau fields are dropped.
                if (index < corbeau.Length)
                {
                    corbeau[index].text = bird.ToString();
                    index++;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Maps an item or animal type id to a dropdown option index and returns 0 for anything
    /// unlisted, so the dropdown's option order must match these numbers. Because item and animal
    /// values share one switch, C# requires their int values to be distinct.
    /// </summary>
    private int IdToCaption(int id)
    {
        switch (id)
        {
            case (int)ItemType.Flower :
                return 1;  
            case (int)ItemType.Grass :
                return 2;  
            case (int)ItemType.Egg :
                return 3;  
            case (int)ItemType.Wheat :
                return 4;  
            case (int)ItemType.Flour :
                return 5;  
            case (int)ItemType.Dough :
                return 6;  
            case (int)ItemType.Bread :
                return 7;  
            case (int)ItemType.Toast :
                return 8;  
            case (int)ItemType.Plan :
                return 9;  
            case (int)ItemType.MilkShake :
                return 10;  
            case (int)ItemType.Sauce :
                return 11;  
            case (int)ItemType.Ketchup :
                return 12;  
            case (int)AnimalType.Chicken :
                return 13;  
            case (int)AnimalType.Cow :
                return 14;  
            case (int)AnimalType.Pig :
                return 15;  
            case (int)AnimalType.Dog :
                return 16;  
            case (int)AnimalType.Cat :
                return 17;  
            default :
                return 0;  
        }
    }
}
