/*
 * Shows one shop row. Display stores the item, activates the row, sets its price and icon, and
 * starts the tutorial hint watcher. While the row is enabled it listens to
 * EventManager.OnItemsValueChange and turns the buy buttons for 1, 5 and 10 units on or off,
 * depending on whether the remaining gold covers that many units. A click passes the chosen
 * quantity to shopScript.AddItems and refreshes the shop's slot buttons when anything was added.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;

public class ShopListElementScript : MonoBehaviour {
    
    private Mapper mapper;

    public ItemObject itemObject;

    private TextMeshProUGUI valueText;


    public Image image;
    public Image shadow;
    public Color NoGold;
    public Color enoughGold;

    public Button mainBtn;

    private int tmpMoney;

    // 1,5,10
    private int[] buttonValues = { 1, 5, 10 };
    /// <summary>
    /// Must match buttonValues index by index; ItemsValueChanged logs an error and does nothing
    /// when the two arrays differ in length.
    /// </summary>
    public GameObject[] buttons;

    public SFX addToSlotSound;

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
        valueText = transform.FindChild("Value").GetComponent<TextMeshProUGUI>();
    }

    void OnEnable()
    {
        EventManager.OnItemsValueChange += ItemsValueChanged;
        // Runs the check once with nothing pending. When the row is first shown through Display,
        // itemObject is assigned before SetActive(true) triggers this, so the price is already
        // set.
        ItemsValueChanged(0);
    }

    void OnDisable()
    {
        EventManager.OnItemsValueChange -= ItemsValueChanged;
    }

    public void Display(ItemObject itemObject)
    {
        this.itemObject = itemObject;
        gameObject.SetActive(true);
        valueText.text = itemObject.price.ToString();
        image.sprite = mapper.GetPrefabByItemType((ItemType)itemObject.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;

        StartCoroutine(InvokeTuTo());

    }

    public void AddToTransporter(int quantity)
    {
        int added = mapper.shopScript.AddItems(itemObject, quantity);
        // AddItems returns how many units were added; on 0 there is no tutorial step, sound or
        // slot refresh.
        if (added != 0)
        {
            Tutorial.Instance.ActionDone(ActionType.CLICKTOMAT);
            SoundManager.Play(addToSlotSound, Vector3.zero);
            mapper.panelShopScript.UpdateSlotsUI();
        }
    }

    void ItemsValueChanged(int money)
    {
        tmpMoney = money;
        if (buttonValues.Length != buttons.Length)
        {
            Debug.LogError("Check buttons arrays");
            return;
        }

        for (int i = 0; i < buttonValues.Length; i++)
        {
            // money is taken off the gold before comparing: with 40 gold, 0 pending and price 5,
            // the 1 and 5 buttons cost 5 and 25 and stay on, while 10 costs 50 and is hidden at
            // half alpha.
            if (mapper.gameManager.Gold - money < buttonValues[i] * itemObject.price)
            {
                buttons[i].GetComponent<Button>().enabled = false;
                buttons[i].GetComponent<Animator>().enabled = false;
                buttons[i].transform.localScale = Vector3.zero;
                Image image = buttons[i].GetComponent<Image>();
                Color fadeColor = image.color;
                fadeColor.a = 0.5f;
                image.color = fadeColor;
                if (i == 0)
                {
                    valueText.color = NoGold;
                }
            }
            else
            {
                buttons[i].GetComponent<Button>().enabled = true;
                buttons[i].GetComponent<Animator>().enabled = true;
                buttons[i].transform.localScale = Vector3.one;
                Image image = buttons[i].GetComponent<Image>();
                Color visibleColor = image.color;
                visibleColor.a = 1f;
                image.color = visibleColor;
                if (i == 0)
                {
                    valueText.color = enoughGold;
                }
            }
        }
        // The main button follows the single-unit button, so it works only when one unit is
        // affordable.
        mainBtn.enabled = buttons[0].GetComponent<Button>().enabled;
    }

    IEnumerator InvokeTuTo()
    {
        // Only tutorial level 5 watches this row. The loop checks once per frame and stops when
        // the shop panel is at full scale, ShowHint returns true and the first button is disabled;
        // ShowHint is called only on frames where the panel is at full scale.
        if (Tutorial.Instance.TutoLevel == 5)
        {
            while(true)
            {
                yield return null;
                if (mapper.panelShopScript.transform.localScale == Vector3.one &&
                    Tutorial.Instance.ShowHint(ActionType.CLICKTOMAT, buttons[0].transform.position, null) &&
                    !buttons[0].GetComponent<Button>().enabled)
                {
                    break;
                }
            }
        }
    }

}
