/*
 * Keeps the buy button in step with gold by listening for money changes while it is enabled. A
 * click charges the price, spawns a dog or a farm animal, and then reports the purchase to the
 * special-level panel and to the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buys one animal of animalType. The button is on only while gold covers the price and no
/// special level blocks it.
/// </summary>
public class ButtonAddAnimalScript : MonoBehaviour
{
    private Mapper mapper;
    public AnimalType animalType;
    private Button button;
    private bool blocked;

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
        button = GetComponent<Button>();
    }

    void OnEnable()
    {
        EventManager.OnMoneyChange += MoneyChanged;
    }

    void OnDisable()
    {
        EventManager.OnMoneyChange -= MoneyChanged;
    }

    private int Price()
    {
        // Dogs are priced from a Dog1 DogObject, and every other type from its AnimalObject.
        return animalType == AnimalType.Dog ? new DogObject(DogType.Dog1).price : new AnimalObject(animalType).price;
    }

    private void MoneyChanged(int gold)
    {
        button.interactable = !blocked && gold >= Price();
    }

    public void AddAnimal()
    {
        // DecreaseGold charges only when gold covers the price, so a failed charge spawns nothing.
        if (blocked || !mapper.gameManager.DecreaseGold(Price()))
            return;
        if (animalType == AnimalType.Dog)
            mapper.dogsManager.initdog(DogType.Dog1);
        else
            mapper.animalsManager.initAnimal(animalType);
        mapper.panelAddAnimalsScript.HandleSpecialLevel(animalType);
        Tutorial.Instance.ActionDone(ActionType.BUYANIMAL);
    }

    public void DisableButtonAndBlock()
    {
        blocked = true;
        button.interactable = false;
    }

    public void EnableButton()
    {
        blocked = false;
        // Checks against the current gold at once, since no money event may come while the button
        // was blocked.
        MoneyChanged(mapper.gameManager.Gold);
    }
}
