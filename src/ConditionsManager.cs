/*
 * Runs the level-conditions panel: opens and closes it, sets the continue button for the chosen
 * level and moves to that level once GlobalScript reports its conditions met. It also holds a
 * pending upgrade from ConfirmUpgrade until upgradeConfirmed applies it, and hands off to the gems
 * panel when more gems are needed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;



public class ConditionsManager : MonoBehaviour
{
    public LevelManager levelManager;
    public Animator panelAnim;
    public Animator UpgradeConfirmPanel;
    public Image raycastBlocker;
    public TextMeshProUGUI btnContinueText;
    public GameObject btnContinue;
    public Color disabledBtnColor;

    /// <summary>
    /// Stays 0 until CheckThisLevel runs, and CheckConditions does nothing while it is 0.
    /// </summary>
    private int levelChecking;

    public UpgradingDescription discHolder;
    public GameObject body;
    public Image discImage;

    public SFX openSound, closeSound;

    //confirm upgrade
    public Image shadow, image;

    public TextMeshProUGUI spending;
    public TextMeshProUGUI level;

    private ConditionScript suspendedUpgrade;

    public MoreGems moreGems;

    public void Show()
    {
        SoundManager.Play(openSound);
        // The description holder starts at scale zero each time the panel opens.
        discHolder.transform.localScale = Vector3.zero;
        body.SetActive(true);
        body.transform.localScale = Vector3.one;
        raycastBlocker.enabled = true;
        panelAnim.Play("show");
    }

    public void Close()
    {
        SoundManager.Play(closeSound);
        body.SetActive(false);
        btnContinue.SetActive(false);
        raycastBlocker.enabled = false;
        panelAnim.Play("hide");
    }

    public void CheckConditions()
    {
        if (levelChecking != 0)
        {
            if (!btnContinue.activeInHierarchy)
            {
                btnContinue.SetActive(true);
            }

            if (GlobalScript.Instance.CheckLevelConditions())
            {
                btnContinue.GetComponent<Image>().color = Color.white;
                btnContinueText.text = "Continue";
                btnContinueText.color = Color.white;
                btnContinue.SetActive(true);
            }
            else
            {
                btnContinue.GetComponent<Image>().color = disabledBtnColor;
                btnContinueText.text = "Require Upgrade";
                btnContinueText.color = disabledBtnColor;
                btnContinue.SetActive(false);
            }
        }
    }

    public void CheckThisLevel(int level)
    {
        // The global level number and the local field get the same value before the check runs.
        GlobalScript.Instance.levelNumber = levelChecking = level;
        CheckConditions();
    }

    public void GoToLevel()
    {
        // Conditions are checked again here rather than trusting the button's state.
        if (GlobalScript.Instance.CheckLevelConditions())
        {
            btnContinue.SetActive(false);
            Close();
            levelManager.GoToLevel(levelChecking);
        }
    }

   

    public void ConfirmUpgrade(int levelnext, Sprite img, int cost, GameObject conditionObject)
    {
        // Only the ConditionScript is kept; upgradeConfirmed depends on this call having run
        // first.
        suspendedUpgrade = conditionObject.GetComponent<ConditionScript>();
        shadow.sprite = img;
        image.sprite = img;
        spending.text = "You will spend : " + cost;
        level.text = "Unlocking level " + levelnext;
        UpgradeConfirmPanel.Play("show");
    }

    public void upgradeConfirmed()
    {
        UpgradeConfirmPanel.Play("hide");
        suspendedUpgrade.Upgrade(true);
    }

    public void NeedMoreGems()
    {
        moreGems.ShowPanelChoices();
        Close();
    }
}
