using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Velmedex;

/// <summary>
/// Lives across scenes and keeps the player's progress in PlayerPrefs: gems, elixir, the unlocked
/// level of each building slot of the level editor (0 to 9) and each level's stars and best time.
/// </summary>
public class GlobalScript : MonoBehaviour
{
    public static GlobalScript Instance;
    public int levelNumber = 1;
    public int elixirNumber;
    public int[] specialLevels;
    private int gemsNumber;
    private LevelObject _levelObject;
    private int loadedLevel;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            gemsNumber = PlayerPrefs.GetInt("gems");
            elixirNumber = PlayerPrefs.GetInt("elixir");
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public int GemsNumber
    {
        get { return gemsNumber; }
        set
        {
            gemsNumber = value;
            PlayerPrefs.SetInt("gems", gemsNumber);
            EventManager.TrigOnGemsChange(gemsNumber);
        }
    }

    /// <summary>
    /// The saved result of the current level; a level never finished has a best time no finish
    /// can miss.
    /// </summary>
    public LevelObject levelObject
    {
        get
        {
            if (_levelObject == null || loadedLevel != levelNumber)
            {
                loadedLevel = levelNumber;
                _levelObject = new LevelObject();
                _levelObject.type = System.Array.IndexOf(specialLevels, levelNumber) >= 0 ? LevelType.SPECIAL : LevelType.NORMAL;
                _levelObject.Stars = PlayerPrefs.GetInt("stars" + levelNumber);
                _levelObject.bestTime = PlayerPrefs.GetInt("bestTime" + levelNumber, int.MaxValue);
            }
            return _levelObject;
        }
    }

    public void LevelFinished()
    {
        PlayerPrefs.SetInt("stars" + levelNumber, levelObject.Stars);
        PlayerPrefs.SetInt("bestTime" + levelNumber, levelObject.bestTime);
        PlayerPrefs.SetInt("gems", gemsNumber);
        PlayerPrefs.SetInt("elixir", elixirNumber);
    }

    /// <summary>
    /// Every building slot unlocks level 1 from the start.
    /// </summary>
    public int GetUnlockedLevel(int slot)
    {
        return PlayerPrefs.GetInt("unlocked" + slot, 1);
    }

    public void SetUnlockedLevel(int slot, int level)
    {
        PlayerPrefs.SetInt("unlocked" + slot, level);
    }

    /// <summary>
    /// True when every condition of the chosen level's file is met by the unlocked levels.
    /// </summary>
    public bool CheckLevelConditions()
    {
        TextAsset levelFile = Resources.Load("Config/Level" + levelNumber) as TextAsset;
        if (levelFile == null)
            return false;
        Stage stage = JsonConvert.DeserializeObject<Stage>(levelFile.text);
        if (stage.conditions != null)
        {
            foreach (Condition condition in stage.conditions)
            {
                if (GetUnlockedLevel(condition.id) < condition.level)
                    return false;
            }
        }
        return true;
    }

    public void LoadMap()
    {
        SceneManager.LoadScene("Map");
    }
}
