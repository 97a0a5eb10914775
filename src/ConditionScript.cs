using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One building slot's row in the conditions panel: it unlocks the slot's next level for gems.
/// gemsCost[n] is the price of unlocking level n.
/// </summary>
public class ConditionScript : MonoBehaviour
{
    public int slot;
    public Sprite image;
    public int[] gemsCost;
    public ConditionsManager conditionsManager;
    public TextMeshProUGUI levelText;

    void Start()
    {
        levelText.text = GlobalScript.Instance.GetUnlockedLevel(slot).ToString();
    }

    public void Upgrade(bool confirmed)
    {
        GlobalScript global = GlobalScript.Instance;
        int next = global.GetUnlockedLevel(slot) + 1;
        if (next >= gemsCost.Length)
            return;
        int cost = gemsCost[next];
        if (global.GemsNumber < cost)
        {
            conditionsManager.NeedMoreGems();
        }
        else if (!confirmed)
        {
            conditionsManager.ConfirmUpgrade(next, image, cost, gameObject);
        }
        else
        {
            global.GemsNumber -= cost;
            global.SetUnlockedLevel(slot, next);
            levelText.text = next.ToString();
            conditionsManager.CheckConditions();
        }
    }
}
