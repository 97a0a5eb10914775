/*
 * Runs a per-level sequence of tutorial steps, each tied to an ActionType, and shows a pointing
 * hand and/or a CloudTuto bubble for the current step only. Init picks the step list for a level
 * and starts AutoTuto, which polls game state and keeps offering hints. Game code calls ActionDone
 * to advance, SuspendHint to hide without advancing, and ReturnToHint to rewind. The ready flag
 * lets ShowHint act only once until the hint is hidden, so repeated polling does not restart
 * animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour {

    public static Tutorial Instance;

    public Hand hand;
    public Hand handui;
    public GameObject cloudTutoHider;
    public CloudTuto cloudDesc;
    public int TutoLevel;
    public Mapper mapper;
    /// <summary>
    /// Index of the current step in actions; currentHintName mirrors that step's name, and every
    /// public method compares against it.
    /// </summary>
    int currentHintIndex;
    ActionType currentHintName;
    public Transform grassPlentPos;
    public Transform addChickenPos;
    public Transform wareHousePos;
    public Transform wareHouseSellButtonPos;
    public Transform DoughUpgradePos;
    public Transform doughMachinePos;
    public Transform shopPos;
    public Transform shopBuyButtonPos;

    public List<TutAction.TutoLevel> actionsLvls = new List<TutAction.TutoLevel>();
    List<TutAction.Action> actions = new List<TutAction.Action>();

    public bool ready = true;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

    }

    public bool ShowHint(ActionType action, Vector3 pos, Transform follow = null)
    {
        // A hint shows only for the current step's action and only while none is visible. AutoTuto
        // calls this every frame or every second, and every call after the first returns false
        // until the hint is hidden.
        if (ready && (currentHintName == action  && actions.Count > currentHintIndex))
        {
            ready = false;
            if (actions[currentHintIndex].hand)
            {
                if (!actions[currentHintIndex].inUI)
                {
                    hand.Show(pos, actions[currentHintIndex].inUI);
                }
                else
                {
                    // For UI steps, pos arrives in screen coordinates: the UI hand takes it as it
                    // is, and the bubble gets it converted to world space.
                    handui.Show(pos, actions[currentHintIndex].inUI);
                    pos = Camera.main.ScreenToWorldPoint(pos);
                }
                
            }
            if (actions[currentHintIndex].image != null)
            {
                // The hider is turned on only for steps that show a bubble without a hand.
                if (!actions[currentHintIndex].hand)
                {
                    cloudTutoHider.SetActive(true);
                }
                // The bubble always goes on the "Sort animals" layer, whatever inUI says.
                cloudDesc.Show(pos, actions[currentHintIndex].image, "Sort animals", actions[currentHintIndex].discOrient, follow);
            }
            return true;

        }
        return false;
    }
    public void ActionDone()
    {
        ActionDone(currentHintName);
    }
    /// <summary>
    /// Moves past the current step; after the last one no step is current, so no hint shows again.
    /// </summary>
    public void ActionDone(ActionType action)
    {
        if (currentHintName == action && actions.Count > currentHintIndex )
        {
           

            if (actions[currentHintIndex].hand)
            {
                hand.Hide();
                handui.Hide();
            }
            if (actions[currentHintIndex].image != null)
            {
                cloudTutoHider.SetActive(false);
                cloudDesc.HideAnimation();
            }
            ready = true;
            if (++currentHintIndex <actions.Count)
            {
                currentHintName = actions[currentHintIndex].name;
            }
        }
    }
    /// <summary>
    /// Hides the current step's visuals but keeps its index, and resets ready so the next ShowHint
    /// for this step shows it again.
    /// </summary>
    public void SuspendHint(ActionType action)
    {
        if (currentHintName == action && actions.Count > currentHintIndex)
        {
            if (actions[currentHintIndex].hand)
            {
                hand.Hide();
                handui.Hide();
            }
            if (actions[currentHintIndex].image != null)
            {
                cloudTutoHider.SetActive(false);
                cloudDesc.HideAnimation();
            }
            ready = true;
        }
    }
    public void ReturnToHint(ActionType action, ActionType dependOn = ActionType.NONE)
    {
        // If the dependOn step is already behind the current index, nothing rewinds. For example,
        // with steps [PLENTGRASS, OPENWAREHOUSE, SELL] at index 2, ReturnToHint(OPENWAREHOUSE,
        // PLENTGRASS) returns here.
        if (dependOn != ActionType.NONE )
        {
            for (int i =0;i< actions.Count;i++)
            {
                
                if (dependOn == actions[i].name)
                {
                    if (i< currentHintIndex)
                    {
                        return;
                    }
                }
            }
        }
        // Otherwise the first step named action becomes current if it is at or before the current
        // index, after the visible hint is suspended; in the example above,
        // ReturnToHint(OPENWAREHOUSE) moves to index 1.
        for (int i = 0; i < actions.Count; i++)
        {
            if (action == actions[i].name)
            {
                if(i<= currentHintIndex)
                {
                    SuspendHint(currentHintName);
                    currentHintIndex = i;
                    currentHintName = actions[currentHintIndex].name;
                    ready = true;
                }
                break;
            }
        }
    }
    public void Init(int lvl)
    {
        TutoLevel = lvl;
        foreach (TutAction.TutoLevel level in actionsLvls)
        {
            if (lvl == level.index)
            {
                // The level's list is used by reference, not copied.
                actions = level.actions;
                break;
            }
        }
        // currentHintIndex is not reset here, so the sequence continues from its present value (0
        // on a fresh object). If no level matches, actions stays empty and no coroutine starts.
        if (actions.Count >0 )
        {
            currentHintName = actions[currentHintIndex].name;
            StartCoroutine(AutoTuto());
        }
        
    }
    IEnumerator AutoTuto()
    {
        // Levels 1–5 each loop forever; any other level reaches the final yield and ends.
        if (TutoLevel == 1)
        {
            for (;;)
            {
                yield return new WaitForSeconds(1);
                ShowHint(ActionType.PLENTGRASS, grassPlentPos.position);
            }
        } else if (TutoLevel == 2)
        {
            for (;;) {
                yield return null;
                if (Time.timeScale > 0)
                {
                    ShowHint(ActionType.PLENTGRASS, grassPlentPos.position);
                    ShowHint(ActionType.OPENWAREHOUSE, wareHousePos.position);
                    // Buying an animal is hinted only with at least 100 gold; dropping below 100
                    // hides the hint without advancing.
                    if (mapper.gameManager.Gold >= 100)
                    {
                        ShowHint(ActionType.BUYANIMAL, addChickenPos.transform.position);
                    } else
                    {
                        SuspendHint(ActionType.BUYANIMAL);
                    }
                }
                // This call sits outside the timeScale check, so the SELL hint can appear while
                // timeScale is 0.
                ShowHint(ActionType.SELL, wareHouseSellButtonPos.position);
            }
        } else if (TutoLevel == 3)
        {
            for(;;) { 
                yield return null;
                if (Time.timeScale > 0)
                {
                    ShowHint(ActionType.OPENWAREHOUSE, wareHousePos.position);
                }
            }
        } else if (TutoLevel == 4)
        {
            for(;;) { 
                yield return new WaitForSeconds(1);
            if (mapper.gameManager.Gold >= 150)
            {
                ShowHint(ActionType.UPGRADEDOUGH, DoughUpgradePos.transform.position);
            }
            else
            {
                SuspendHint(ActionType.UPGRADEDOUGH);
            }

            // The dough-crafting hint needs at least one egg in the warehouse and is hidden again
            // when none are left.
            if (mapper.warehouseScript.GetItemNumberInWarehouse(new ItemObject(ItemType.Egg)) > 0)
            {
                ShowHint(ActionType.STRATCRAFTDOUGH, doughMachinePos.position);
            }
            else
            {
                SuspendHint(ActionType.STRATCRAFTDOUGH);
            }
            }
        }else if (TutoLevel == 5)
        {
            yield return new WaitForSeconds(1.5f);
            for (;;)
            {
                ShowHint(ActionType.PLANE, shopPos.position);
                ShowHint(ActionType.BUY, shopBuyButtonPos.position);
                yield return null;
            }

        }
        yield return null;

    }
}
