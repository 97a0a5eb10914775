/*
 * Runs the warehouse popup, where stored items and animals are chosen for transport and sold.
 * ShowUI copies the warehouse's item counts and the animals manager's animal counts into local
 * dictionaries, draws both lists and the transporter slots, pauses the game and fades in; Add and
 * Remove then change only these copies. PanelSellEnable and TransportFree share the transportBusy
 * flag: while a transport is under way the sell panel is hidden, the underway indicator is shown,
 * and a request for the transport makes that indicator shake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelWarehouseScript : MonoBehaviour
{

    public Mapper mapper;
    public Animator panelAnim;
    public RectTransform listItem;
    public RectTransform listAnimal;
    public RectTransform slotsButtons;
    public GameObject panelSell;
    public CanvasGroup listItemsAnimals;
    public RectTransform transportationUnderway;
    public Transform hiddenPos;

    /// <summary>
    /// Filled in ShowUI and null until then, so the Display methods, Add and Remove must run after
    /// it.
    /// </summary>
    private Dictionary<ItemObject, int> warehouseItems;
    private Dictionary<AnimalObject, int> animals;

    private bool transportBusy;

    public SFX clickNormal;
    public SFX clickClose;


    public void DisplayItems()
    {
        Reset(listItem);
        // A single dictionary lists Values and Keys in the same order, so index i pairs each entry
        // with its own count.
        IList<int> itemsNumbers = new List<int>(warehouseItems.Values);
        IList<ItemObject> items = new List<ItemObject>(warehouseItems.Keys);
        for (int i = 0; i < warehouseItems.Count; i++)
        {
            // Child i shows entry i, so the list needs at least as many children as there are
            // distinct entries.
            listItem.GetChild(i).GetComponent<WarehouseListElementScript>().Display(items[i], itemsNumbers[i]);
        }
    }

    public void DisplayAnimals()
    {
        Reset(listAnimal);
        IList<int> itemsNumbers = new List<int>(animals.Values);
        IList<AnimalObject> items = new List<AnimalObject>(animals.Keys);
        for (int i = 0; i < animals.Count; i++)
        {
            listAnimal.GetChild(i).GetComponent<WarehouseListElementScript>().Display(items[i], itemsNumbers[i]);
        }
    }

    public void DisplaySlots()
    {
        for (int i = 0; i < mapper.transporterScript.slots.Length; i++)
        {
            slotsButtons.GetChild(i).GetComponent<Animator>().enabled = true;
            slotsButtons.GetChild(i).transform.localScale = Vector3.one;
        }
    }

    public void UpdateSlotsUI()
    {
        for (int i = 0; i < mapper.transporterScript.slots.Length; i++)
        {
            UpdateSlotUI(i);
        }
    }

    public void UpdateSlotUI(int position)
    {
        slotsButtons.GetChild(position).GetComponent<SlotScript>().UpdateUI(position, mapper.transporterScript);
    }

    private void Reset(RectTransform list)
    {
        // Rows are hidden with zero scale and a stopped animator rather than deactivated.
        for (int i = 0; i < list.childCount; i++)
        {
            list.GetChild(i).GetComponent<Animator>().enabled = false;
            list.GetChild(i).transform.localScale = Vector3.zero;
        }
    }

    public void Add(ItemObject item, int number)
    {
        // The exact runtime type picks the list: AnimalObject and DogObject go to animals, and
        // every other type, including other subclasses, goes to items. A new key starts at number;
        // an existing key adds number to its count.
        if (item.GetType() == typeof(AnimalObject) || item.GetType() == typeof(DogObject))
        {
            AnimalObject animal = (AnimalObject)item;
            if (animals.ContainsKey(animal))
            {
                animals[animal] += number;
            }
            else
            {
                animals.Add(animal, number);
            }
            DisplayAnimals();
        }
        else
        {
            if (warehouseItems.ContainsKey(item))
            {
                warehouseItems[item] += number;
            }
            else
            {
                warehouseItems.Add(item, number);
            }
            DisplayItems();
        }
    }

    public void Remove(ItemObject item, int number)
    {
        if (item.GetType() == typeof(AnimalObject) || item.GetType() == typeof(DogObject))
        {
            AnimalObject animal = (AnimalObject)item;
            if (animals.ContainsKey(animal))
            {
                // A count not above number drops the entry, so 3 stored with 5 removed deletes the
                // key and never leaves a negative count. Missing keys are ignored, and unlike Add
                // nothing is redrawn.
                if (animals[animal] > number)
                {
                    animals[animal] -= number;
                }
                else
                {
                    animals.Remove(animal);
                }
            }
        }
        else
        {
            if (warehouseItems.ContainsKey(item))
            {
                if (warehouseItems[item] > number)
                {
                    warehouseItems[item] -= number;
                }
                else
                {
                    warehouseItems.Remove(item);
                }
            }
        }
    }

    /// <summary>
    /// While a transport is running this returns false and shakes the underway indicator, so a
    /// refused request gets visible feedback.
    /// </summary>
    public bool TransportFree()
    {
        if (!transportBusy)
        {
            return true;
        }
        transportationUnderway.GetComponent<Animator>().Play("shake");
        return false;
    }

    public void PanelSellEnable(bool state = true)
    {
        // state true means selling is available, so the busy flag is its inverse; false hides the
        // sell panel and shows the underway indicator.
        transportBusy = !state;
        if (state)
        {
            panelSell.transform.localScale = Vector3.one;
            transportationUnderway.gameObject.transform.localScale = Vector3.zero;
        }
        else
        {
            panelSell.transform.localScale = Vector3.zero;
            transportationUnderway.gameObject.transform.localScale = Vector3.one;
        }
    }

    public void ConfirmSell()
    {
        SoundManager.Play(clickNormal, Vector3.zero);
        mapper.gameManager.ConfirmTransport();
    }

    public void Cancel()
    {
        SoundManager.Play(clickClose, Vector3.zero);
        Tutorial.Instance.ReturnToHint(ActionType.OPENWAREHOUSE, ActionType.SELL);
        panelAnim.Play("hide");
        Fade.FadeOut();
        mapper.gameManager.Resume();
        // if not transporting
        if (!mapper.gameManager.transportationInProgress)
        {
            // Slots loaded for a running transport are kept; otherwise the unsent selection is
            // cleared.
            mapper.transporterScript.Reset();
        }
    }

    public void ShowUI()
    {
        SoundManager.Play(clickNormal, Vector3.zero);
        Fade.FadeIn();
        mapper.gameManager.Pause();
        // Copy data
        warehouseItems = new Dictionary<ItemObject, int>(mapper.warehouseScript.GetWarehouseItems());
        animals = new Dictionary<AnimalObject, int>(mapper.animalsManager.Getanimals());
        DisplayItems();
        DisplayAnimals();
        DisplaySlots();
        UpdateSlotsUI();
        transform.localPosition = Vector3.zero;
        panelAnim.Play("show");
        Tutorial.Instance.ActionDone(ActionType.OPENWAREHOUSE);
    }


}
