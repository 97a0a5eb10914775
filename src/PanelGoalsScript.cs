/*
 * Drives the goals popup shown before a level. ShowUi pauses the game and fades in, SetUpPanel
 * fills the mission rows and the gem rewards for gold, silver and bronze times, and StartLevel
 * resumes the game, hides the panel and fades out. Awake takes the Mapper from the main camera and
 * its MissionManager from the Mapper, so the other methods rely on Awake having run.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PanelGoalsScript : MonoBehaviour
{

    private Mapper mapper;

    public Animator panelAnim;
    private MissionManager missionManager;

    public Transform missionsGoalsList;

    public TextMeshProUGUI gemsRewardFinish;
    public GemsGoalScript goldGemsGoalScript;
    public GemsGoalScript silverGemsGoalScript;
    public GemsGoalScript bronzeGemsGoalScript;
    public TextMeshProUGUI currentLevel;

    public Image rewardIcon;
    public Transform hiddenPos;
    public SFX clickNormal;
    /// <summary>
    /// Set by the first StartLevel so the "start" action is tracked once per panel instance, even
    /// if the popup is shown again.
    /// </summary>
    private bool startSent;

    // Use this for initialization
    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();

        missionManager = mapper.missionManager;
        currentLevel.text = "Level " + GlobalScript.Instance.levelNumber;
    }

    public void StartLevel()
    {
        SoundManager.Play(clickNormal, Vector3.zero);
        mapper.gameManager.Resume();
        // reset animation for next popup
        panelAnim.Play("hide");
        Fade.FadeOut();
        if (!startSent)
        {
            startSent = true;
            mapper.gameManager.TrackActions("start");
        }
    }

    public void SetUpMissionsUI()
    {
        // Child index and mission index are the same number: with 3 missions and 5 element
        // children, children 0 to 2 are set up and 3 to 4 hidden. A child without
        // GoalListElementScript is left alone but still uses up its index.
        for (int i = 0; i < missionsGoalsList.childCount; i++)
        {

            GameObject missionsElement = missionsGoalsList.GetChild(i).gameObject;
            if (missionsElement.GetComponent<GoalListElementScript>())
            {
                if (i < missionManager.missions.Count)
                {

                    MissionObject mOb = missionManager.missions[i];
                    missionsElement.SetActive(true);
                    GoalListElementScript mScript = missionsElement.GetComponent<GoalListElementScript>();
                    mScript.SetUp(mOb);
                }
                else
                {
                    missionsElement.SetActive(false);
                }
            }

        }
    }

    public void SetUpRewardsUI()
    {
        gemsRewardFinish.text = missionManager.finishRewards.ToString();
        goldGemsGoalScript.SetUp(missionManager.goldTime, missionManager.goldRewards);
        silverGemsGoalScript.SetUp(missionManager.silverTime, missionManager.silverRewards);
        bronzeGemsGoalScript.SetUp(missionManager.bronzeTime, missionManager.bronzeRewards);

        // Special levels pay out elixir rather than gems, as PanelResultsScript credits them, so
        // the reward icon is swapped; other levels keep the default sprite.
        if (GlobalScript.Instance.levelObject.type == LevelType.SPECIAL)
        {
            rewardIcon.sprite = mapper.elixir;
        }
    }

    public void SetUpPanel()
    {
        SetUpMissionsUI();
        SetUpRewardsUI();
    }

    public void ShowUi()
    {
        transform.localPosition = Vector3.zero;
        panelAnim.Play("show");
        mapper.gameManager.Pause();
        Fade.FadeIn();
    }
}
