using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A building with levels and an upgrade panel. upgradeConfirmed set means an upgrade must be
/// confirmed on PanelUpgradeConfirmationScript before it is paid.
/// </summary>
public abstract class UpgradableScript : MonoBehaviour
{
    protected Mapper mapper;
    protected UpgradableObject upgradbleObject;
    public IntToImage priceText;
    public IntToImage levelText;
    public Image panel;
    public Color disabedPanelColor;
    public SFX errorSound;
    public bool upgradeConfirmed = true;

    protected virtual void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
    }

    public void SetUp(UpgradableObject upgradableObject)
    {
        upgradbleObject = upgradableObject;
        UpdateLevelUI();
        EventManager.OnMoneyChange += UpdatePanelUI;
    }

    /// <summary>
    /// Nothing happens at the top level. Short of gold it only plays the error sound. Unconfirmed,
    /// the building waits on the confirmation panel; confirmed, it pays the next level's price.
    /// </summary>
    public virtual void LevelUp(bool confirmed)
    {
        if (upgradbleObject.Level >= upgradbleObject.levelMax)
            return;
        int price = upgradbleObject.GetPriceByLevel(upgradbleObject.Level + 1);
        if (mapper.gameManager.Gold < price)
        {
            SoundManager.Play(errorSound, Vector3.zero);
            return;
        }
        if (!confirmed && upgradeConfirmed)
        {
            mapper.gameManager.ConfirmingUPBuilding = gameObject;
            mapper.panelUpgradeConfirmationScript.Init(gameObject);
            return;
        }
        mapper.gameManager.DecreaseGold(price);
        upgradbleObject.Level++;
        mapper.gameManager.ConfirmingUPBuilding = null;
        UpdateLevelUI();
    }

    /// <summary>
    /// Shows the next level's price, greyed while gold is short.
    /// </summary>
    public void UpdatePanelUI(int gold)
    {
        int price = upgradbleObject.GetPriceByLevel(upgradbleObject.Level + 1);
        priceText.Number = price;
        panel.color = gold < price ? disabedPanelColor : Color.white;
    }

    /// <summary>
    /// Shows the level, and the upgrade panel until the top level.
    /// </summary>
    protected void UpdateUpgradePanel()
    {
        levelText.Number = upgradbleObject.Level;
        panel.gameObject.SetActive(upgradbleObject.Level < upgradbleObject.levelMax);
        if (upgradbleObject.Level < upgradbleObject.levelMax)
            UpdatePanelUI(mapper.gameManager.Gold);
    }

    protected abstract void UpdateLevelUI();

    protected abstract Sprite GetSpriteByLevel(int level);
}
