/*
 * Runs the water well: holds its WaterwellObject, spends water through ConsumeWater, and refills
 * it for gold through Fill and a timed coroutine. During a fill only a local amount drives the
 * bars; CurrentCapacity is set to the maximum when the coroutine ends, and the filling flag blocks
 * a second fill until then. Level changes refresh stats, prices and animations, and SetUp hooks
 * money changes so the fill price turns grey or white as gold varies.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WaterwellScript : UpgradableScript {

    public Image barAmount;
    public CraftProgressBar progressBarCraft;
    public Animator progressAnim;
    public Animator fillPrice;
    public IntToImage fillPriceText;
    public ParticleSystem bubbles;
    public ParticleSystem endProdParticleSys;
    public Animator WaterSprite;
    private WaterwellObject waterwellObject;
    public SFX soundOnClick;
    public SFX soundOnFill;
    private bool filling;

    protected override void UpdateLevelUI() {
        // Stats for the current level are applied before the prices and bars below read them.
        waterwellObject.InitByLevel(waterwellObject.Level);
        priceText.Number = waterwellObject.GetPriceByLevel (waterwellObject.Level + 1);

        if (waterwellObject.Level > 0) {
            levelText.Number = waterwellObject.Level;
            levelText.transform.parent.localScale = Vector3.one;
        } else { 
            levelText.transform.parent.localScale = Vector2.zero;
        }

        fillPriceText.Number = waterwellObject.fillPrice;
        // Recolours the fill price at once instead of waiting for the next money change.
        updateFillDisplay(this.mapper.gameManager.Gold);

        if (upgradbleObject.Level >= upgradbleObject.levelMax) {
            panel.gameObject.SetActive(false);
        } else {
            panel.gameObject.SetActive(true);
            this.UpdatePanelUI(this.mapper.gameManager.Gold);
        }
        // Level animations play on layer 2, apart from the fill animation on layer 1.
        WaterSprite.Play("level" + upgradbleObject.Level, 2);
        this.mapper.gameManager.TrackActions("upgrade*(waterwellx" + waterwellObject.Level + ")");
    }

    public bool ConsumeWater (int amount) {
        // Draws only when enough water is held: with 5 left, asking 5 succeeds and leaves 0, while
        // asking 6 fails and changes nothing.
        if (amount > waterwellObject.CurrentCapacity) {
            return false;
        } else {
            waterwellObject.CurrentCapacity -= amount;
            UpdateAmountUI (waterwellObject.CurrentCapacity);
            return true;
        }
    }
        
    public void Fill() {
        // Only an empty well, under 1, with no fill running can be refilled.
        if (waterwellObject.CurrentCapacity < 1 && !filling) {
            if (!this.mapper.gameManager.DecreaseGold(this.waterwellObject.fillPrice)) {
                // Not enough gold: the price shakes and nothing else happens.
                this.fillPrice.Play("shake", -1, 0.0f);
            } else {
                SoundManager.Play(soundOnClick, Vector3.zero);
                filling = true;
                this.fillPrice.Play("hide");
                this.StartCoroutine("FillCoroutine");
                this.mapper.gameManager.TrackActions("fill*water");
            }
        }
    }

    private IEnumerator FillCoroutine() {
        float amount = 0.0f;
        this.bubbles.Play();
        this.WaterSprite.Play("load", 1);
        float lastFrameTime = Time.time;
        float fillRate = 0.01f;
        // fillRate is the wait between steps in seconds and fillAmount the water per step, so a
        // full fill takes about speed seconds: with maxCapacity 100 and speed 4, each 0.01 s adds
        // 0.25, or 25 per second.
        float fillAmount = (fillRate * waterwellObject.maxCapacity) / waterwellObject.speed;
        float timeing = 0.0f;

        SoundManager.Play(soundOnFill, Vector3.zero);

        progressBarCraft.Show();
        while (amount < waterwellObject.maxCapacity) {
            // Adds by real elapsed time rather than by step count, so longer frames keep the same
            // fill pace.
            amount += (Time.time - lastFrameTime) / fillRate * fillAmount;
            lastFrameTime = Time.time;
            this.UpdateAmountUI(amount);
            // timeing counts steps times 0.01 rather than real time and sets the windows where the
            // fill sound plays again; the later windows need speed above 3 and above 4.
            timeing += fillRate;
            if ((1.1f < timeing && 1.3f > timeing) || 
                (waterwellObject.speed > 3f && 2.3f < timeing && 2.5f > timeing) || 
                (waterwellObject.speed > 4f && 3.5f < timeing && 3.7f > timeing)) {
                SoundManager.Play(soundOnFill, Vector3.zero);
            }
            yield return new WaitForSeconds(fillRate);
        }

        progressBarCraft.Hide();
        this.endProdParticleSys.Play();
        this.bubbles.Stop();
        this.WaterSprite.Play("idle", 1);
        // The stored capacity is set to the exact maximum, however far amount went past it.
        this.waterwellObject.CurrentCapacity = waterwellObject.maxCapacity;
        this.filling = false;
    }

    public void UpdateAmountUI(float capacity) {
        // Shows capacity as a fraction of maxCapacity on both bars: 30 of 100 gives 0.3.
        this.barAmount.fillAmount = capacity / (float) this.waterwellObject.maxCapacity;
        this.progressBarCraft.Set (capacity / (float)this.waterwellObject.maxCapacity);
        this.progressAnim.SetFloat ("ammount", this.barAmount.fillAmount);
        // Tests the stored capacity, so during a fill only the filling flag keeps the price
        // hidden.
        if (waterwellObject.CurrentCapacity < 1 && !filling) {
            this.fillPrice.Play ("show");
        }
    }

    public override void LevelUp(bool confirmed) {
        base.LevelUp (confirmed);
        // An unconfirmed call while upgradeConfirmed is set leaves the bars and any running fill
        // alone.
        if (!confirmed && upgradeConfirmed)
            return;
        UpdateAmountUI (waterwellObject.CurrentCapacity);
        // An upgrade refills the well and ends any running fill with its bubbles, bar and animation.
        this.StopCoroutine ("FillCoroutine");
        this.filling = false;
        progressBarCraft.Hide();
        this.bubbles.Stop();
        this.WaterSprite.Play("idle", 1);
    }

    public void NoticeMeSenpai() {
        // Plays notice on layer 3 from its start.
        this.WaterSprite.Play("notice", 3, 0.0f);
    }

    public void SetUp(WaterwellObject waterwellObject) {
        this.waterwellObject = waterwellObject;
        base.SetUp (waterwellObject);
        this.UpdateAmountUI (waterwellObject.CurrentCapacity);
        // Each SetUp call adds one more handler to the money event.
        EventManager.OnMoneyChange += updateFillDisplay;
    }

    protected override Sprite GetSpriteByLevel(int level) {
        return this.mapper.GetSpriteByWaterwellLevel (level);
    }

    void updateFillDisplay(int gold) {
        // Grey, the disabled panel colour, when gold is below the fill price, and white otherwise.
        if (gold < waterwellObject.fillPrice)
        {
            this.fillPriceText.ChangeColor(disabedPanelColor);
        }
        else
        {
            this.fillPriceText.ChangeColor(Color.white);
        }
    }
}
