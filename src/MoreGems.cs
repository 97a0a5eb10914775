using UnityEngine;

/// <summary>
/// The panel offering ways to get more gems; a share pays reward gems.
/// </summary>
public class MoreGems : MonoBehaviour
{
    public GameObject panelChoices;
    public int reward = 10;

    public void ShowPanelChoices()
    {
        panelChoices.SetActive(true);
    }

    public void Share()
    {
        fbctr.UserAccount.Share(this);
    }

    public void RewardPlayer()
    {
        GlobalScript.Instance.GemsNumber += reward;
    }
}
