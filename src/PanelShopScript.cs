/*
 * Runs the shop popup. ShowUI pauses the game, fades in, fills one list row per shop item and
 * refreshes the slot buttons from mapper.shopScript; ConfirmBuy or Cancel closes it. DisplayItems
 * first deactivates every row, so rows beyond the item count stay inactive.
 */
using UnityEngine;

public class PanelShopScript : MonoBehaviour
{

    public Mapper mapper;
    public Animator panelAnim;
    public RectTransform list;
    public RectTransform slotsButtons;
    public Transform hiddenPos;
    public SFX clickNormal;
    public SFX clickClose;

    public void DisplayItems()
    {
        Reset();
        var items = mapper.gameManager.shopItems;
        // Child i shows item i, so the list needs at least as many children as there are shop
        // items.
        for (int i = 0; i < mapper.gameManager.shopItems.Count; i++)
        {
            list.GetChild(i).GetComponent<ShopListElementScript>().Display(items[i]);
        }
    }

    private void Reset()
    {
        for (int i = 0; i < list.childCount; i++)
        {
            list.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void DisplaySlots()
    {
        // Only as many slot buttons as shopScript has slots get their animator re-enabled and full
        // scale back.
        for (int i = 0; i < mapper.shopScript.slots.Length; i++)
        {
            slotsButtons.GetChild(i).GetComponent<Animator>().enabled = true;
            slotsButtons.GetChild(i).localScale = Vector3.one;
        }
    }

    public void UpdateSlotsUI()
    {
        for (int i = 0; i < mapper.shopScript.slots.Length; i++)
        {
            UpdateSlotUI(i);
        }
    }

    public void UpdateSlotUI(int position)
    {
        // shopScript is passed as the slot data source, so each button reads its fill, item and
        // quantity from the shop slot with the same index.
        slotsButtons.GetChild(position).GetComponent<SlotScript>().UpdateUI(position, mapper.shopScript);
    }

    public void ConfirmBuy()
    {
        Tutorial.Instance.ActionDone(ActionType.BUY);
        SoundManager.Play(clickNormal, Vector3.zero);
        mapper.gameManager.ConfirmShop();
    }

    /// <summary>
    /// With resetSlots false, the panel closes with no sound and the shop slots keep their contents.
    /// </summary>
    public void Cancel(bool resetSlots = true)
    {
        panelAnim.Play("hide");
        Tutorial.Instance.ReturnToHint(ActionType.PLANE, ActionType.BUY);
        mapper.gameManager.Resume();
        Fade.FadeOut();
        if (resetSlots)
        {
            SoundManager.Play(clickClose, Vector3.zero);
            mapper.shopScript.Reset();
        }
        else
        {

        }
    }

    public void ShowUI()
    {
        SoundManager.Play(clickNormal, Vector3.zero);
        transform.localPosition = Vector3.zero;
        panelAnim.Play("show");
        mapper.gameManager.Pause();
        Fade.FadeIn();
        DisplayItems();
        DisplaySlots();
        UpdateSlotsUI();
        Tutorial.Instance.ActionDone(ActionType.PLANE);
    }

}
