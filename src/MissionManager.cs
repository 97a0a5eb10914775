using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the level's missions, moves them as actions happen and ends the level once every
/// mission is valid: stars from the level time against the three times, gems from the tier.
/// </summary>
public class MissionManager : MonoBehaviour
{
    private Mapper mapper;
    public Transform missionsList;
    private List<MissionObject> _missions = new List<MissionObject>();
    public int goldTime, silverTime, bronzeTime;
    public int goldRewards, silverRewards, bronzeRewards, finishRewards;
    public int bestTime;
    private bool levelEnded;

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
    }

    /// <summary>
    /// Row i of missionsList shows mission i; rows past the mission count are hidden.
    /// </summary>
    public List<MissionObject> missions
    {
        get { return _missions; }
        set
        {
            _missions = value;
            for (int i = 0; i < missionsList.childCount; i++)
            {
                missionsList.GetChild(i).gameObject.SetActive(i < _missions.Count);
                if (i < _missions.Count)
                    missionsList.GetChild(i).GetComponent<MissionListElementScript>().SetUp(_missions[i]);
            }
        }
    }

    /// <summary>
    /// Collect and Have add the quantity; Gold sets the progress to the gold held.
    /// </summary>
    public void ActionDone(MissionAction action, int type, int quantity)
    {
        if (levelEnded)
            return;
        for (int i = 0; i < _missions.Count; i++)
        {
            MissionObject mission = _missions[i];
            if (mission.missionAction == action && mission.type == type)
            {
                int progress = action == MissionAction.Gold ? quantity : mission.Progress + quantity;
                bool wasValid = mission.valid;
                mission.Progress = progress;
                missionsList.GetChild(i).GetComponent<MissionListElementScript>().UpdateUI(progress, wasValid);
            }
        }
        if (_missions.Count > 0 && _missions.TrueForAll(m => m.valid))
        {
            EndLevel();
        }
    }

    private void EndLevel()
    {
        levelEnded = true;
        int time = mapper.timePanelScript.CurrentTime;
        int stars = 0;
        int rewards = 0;
        if (time <= goldTime)
        {
            stars = 3;
            rewards = goldRewards;
        }
        else if (time <= silverTime)
        {
            stars = 2;
            rewards = silverRewards;
        }
        else if (time <= bronzeTime)
        {
            stars = 1;
            rewards = bronzeRewards;
        }
        PanelResultsScript results = mapper.panelResultsScript;
        results.starsEarned = stars;
        results.rewardsEarned = finishRewards + rewards;
        results.ShowUi();
        if (stars == 0)
        {
            results.LevelFailed();
        }
    }
}
