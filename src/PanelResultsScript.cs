/*
 * Ends a level. ShowUi tracks the finish with the star count, plays the win sound when at least
 * one star was earned and enables the next-level button if the next level's config exists. It then
 * shows the panel and calls EndOfLevel, which pauses the game, credits the reward and updates the
 * best time and stars through GlobalScript, before ShowStars animates each earned star.
 * starsEarned and rewardsEarned must be set before ShowUi runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class PanelResultsScript : MonoBehaviour
{
    public Mapper mapper;
    public Animator panelAnim;
    public TextMeshProUGUI timeText;

    public TextMeshProUGUI bestTimeText;

    public TextMeshProUGUI GemsText;

    public GameObject newHighScore;

    public GameObject failed;

    public GameObject[] stars;

    public ParticleSystem firework;

    Transform starsTransform;

    public GameObject nextLevelBtn;

    public GameObject sunShine;

    public SFX clickNormal;

    public SFX clickClose;

    public SFX winsound;

    public SFX loseSound;

    public SFX starPopSound;

    public int starsEarned = 3;

    public int rewardsEarned = 2;

    void Awake()
    {
        starsTransform = transform.FindChild("Panel").FindChild("Stars");
    }

    private void EndOfLevel()
    {

        //stop the psuse and save results 
        mapper.gameManager.Pause();
        // record the time

        timeText.text = GetTimeTextFromSeconds(mapper.timePanelScript.CurrentTime);
        GemsText.text = rewardsEarned.ToString();

        if (GlobalScript.Instance.levelObject.type == LevelType.SPECIAL)
        {
            GlobalScript.Instance.elixirNumber += rewardsEarned;
        }
        else
        {
            GlobalScript.Instance.GemsNumber += rewardsEarned;
        }

        int penalizedTime = mapper.timePanelScript.CurrentTime + mapper.gameManager.elixirsUsed * mapper.stopTimeScript.rollbackTimeDuration;
        // The shown best is compared with the mission manager's best time, while the stored best
        // further down is compared with levelObject.bestTime; the two checks are independent.
        if (penalizedTime < mapper.missionManager.bestTime)
        {
            // A beaten best shows this run's time text, which has no elixir penalty added.
            bestTimeText.text = timeText.text;

        }
        else
        {
            bestTimeText.text = GetTimeTextFromSeconds(mapper.missionManager.bestTime);
        }

        // Stars and the stored best time change only when the time beats the stored one. Both
        // add a penalty per elixir used. For example, 100 s with 2 elixirs and a rollback
        // duration of 10 stores 120.
        if (penalizedTime < GlobalScript.Instance.levelObject.bestTime)
        {
            GlobalScript.Instance.levelObject.Stars = starsEarned;
            GlobalScript.Instance.levelObject.bestTime = penalizedTime;
        }
        GlobalScript.Instance.LevelFinished();
    }


    public void LevelFailed()
    {
        SoundManager.Play(loseSound, Vector3.zero);
        failed.SetActive(true);
    }

    private string GetTimeTextFromSeconds(int seconds)
    {
        // 125 seconds gives 2 and 5, formatted as 02:05; minutes have no cap, so 6000 seconds
        // gives 100:00.
        int min = seconds / 60;
        string minTemp = TimeToString(min);
        int sec = seconds % 60;
        string secTemp = TimeToString(sec);
        return minTemp + ":" + secTemp;

    }

    private string TimeToString(int time)
    {
        string temp = time.ToString();
        // Pads 0 to 9 to two digits so each part of the clock has at least two characters.
        if (time < 10)
        {
            temp = "0" + temp;
        }
        return temp;
    }
    public void GoToMap()
    {
        SoundManager.Play(clickNormal, Vector3.zero);
        mapper.gameManager.GoToMap();
    }

    public void Restart()
    {
        SoundManager.Play(clickNormal, Vector3.zero);
        mapper.gameManager.RestartLevel();
    }

    public void NextLevel()
    {
        SoundManager.Play(clickNormal, Vector3.zero);
        mapper.gameManager.NextLevel();
    }


    public void ShowUi()
    {
        mapper.gameManager.TrackActions("finish*" + starsEarned);
        if (starsEarned > 0)
        {
            SoundManager.Play(winsound, Vector3.zero);
        }
        ShowNextLevel();
        Fade.FadeIn();

        transform.localPosition = Vector3.zero;
        panelAnim.Play("show");
        EndOfLevel();
        StartCoroutine("ShowStars");
    }

    private void ShowNextLevel()
    {
        if (starsEarned > 0)
        {
            int nextLevelNumber = GlobalScript.Instance.levelNumber + 1;
            // The next level counts as available only if its config file loads from Resources;
            // nothing here hides the button, so otherwise it keeps whatever state it had.
            TextAsset levelFile = Resources.Load("Config/Level" + nextLevelNumber) as TextAsset;
            if (levelFile != null)
            {
                nextLevelBtn.SetActive(true);
            }
        }
    }

    private IEnumerator ShowStars()
    {
        int currentStar = 0;
        // Each star's LayoutElement minWidth springs toward 60: first toward 90, then each new
        // target is (180 minus the previous one) / 2, giving 45, 67.5, 56.25 and so on, halving
        // the overshoot each leg.
        float targetValue = 60f;
        float valueScale = targetValue * 1.5f;
        float comp = 0f;
        float oldComp = 0f;

        float oldT = 0f;
        float deltaT = 0f;
        // Firework time advanced each frame; 0.06 split over three stars gives 0.02 per frame.
        float particlesSpeed = 0.06f / starsEarned;

        if (starsEarned > 0)
        {
            SoundManager.Play(starPopSound, Vector3.zero);
        }
       
        
        while (currentStar < starsEarned)
        {
            firework.Simulate(particlesSpeed, true, false);
            sunShine.SetActive(true);

            // Remaining distance over the leg's full length; dividing the speed by it makes the
            // width move faster as it closes on the target. On a leg's first frame both distances
            // are equal, so the ratio is 1.
            float accel = Mathf.Abs(valueScale - comp) / Mathf.Abs(valueScale - oldComp);
            float newT = Time.realtimeSinceStartup;
            // Real time is used so the animation does not depend on Time.timeScale; on the first
            // frame deltaT stays 0, so the width does not move.
            if (oldT != 0f) {
                deltaT = newT - oldT;
            }
            oldT = newT;

            comp = Mathf.MoveTowards(comp, valueScale, deltaT * 400f / accel);

            stars[currentStar].GetComponent<LayoutElement>().minWidth = comp;

            if (Mathf.Abs(valueScale - comp) < .1f)
            {
                oldComp = valueScale;
                valueScale = (3 * targetValue - valueScale) / 2f;
            }
            // Checked right after a new target is picked, so a star finishes once the next target
            // would be within 0.1 of 60, which is the tenth target at about 59.94.
            if (Mathf.Abs(valueScale - targetValue) < .1f)
            {
                comp = 0f;
                oldComp = 0;
                valueScale = targetValue * 1.5f;
                currentStar++;
                if (currentStar < starsEarned)
                {
                    SoundManager.Play(starPopSound, Vector3.zero);
                }
                
            }
            yield return 0;
        }
    }
}
