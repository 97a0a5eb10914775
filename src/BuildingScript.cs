using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A machine in its slot: it takes its inputs from the warehouse, crafts for its speed in seconds
/// and pops its goods, up to maxItemsToCraft batches at a time.
/// </summary>
public class BuildingScript : UpgradableScript
{
    private BuildingObject buildingObject;
    public BuildingPrefabScript buildingPrefabScript;
    public MissingItemsScript missingItemsScript;
    public CraftProgressBar progressBar;
    public Sprite[] levelsImage;
    private int batches;

    public void SetUp(BuildingObject buildingObject)
    {
        this.buildingObject = buildingObject;
        base.SetUp(buildingObject);
    }

    /// <summary>
    /// With any input short, the cloud lists what is missing and nothing is taken.
    /// </summary>
    public void PrepareCrafting()
    {
        if (batches > 0)
            return;
        WarehouseScript warehouse = mapper.warehouseScript;
        int possible = buildingObject.maxItemsToCraft;
        Dictionary<ItemType, int> missingItems = new Dictionary<ItemType, int>();
        foreach (KeyValuePair<ItemType, int> input in buildingObject.itemsInput)
        {
            int inStock = warehouse.GetItemNumberInWarehouse(new ItemObject(input.Key));
            possible = Mathf.Min(possible, inStock / input.Value);
            if (inStock < input.Value)
                missingItems.Add(input.Key, input.Value - inStock);
        }
        if (missingItems.Count > 0)
        {
            missingItemsScript.DisplayItems(missingItems);
            return;
        }
        foreach (KeyValuePair<ItemType, int> input in buildingObject.itemsInput)
        {
            warehouse.RemoveItems(new ItemObject(input.Key), input.Value * possible);
        }
        batches = possible;
        buildingPrefabScript.StartCraftAnimation(buildingObject.speed, batches);
        StartCoroutine(ShowProgress());
        if (buildingObject.type == BuildingType.DoughMachine)
            Tutorial.Instance.ActionDone(ActionType.STRATCRAFTDOUGH);
        mapper.gameManager.TrackActions("craft*(" + batches + "x" + buildingObject.producedItemType + ")");
    }

    private IEnumerator ShowProgress()
    {
        float elapsed = 0;
        progressBar.Show();
        while (elapsed < buildingObject.speed)
        {
            progressBar.Set(elapsed / buildingObject.speed);
            yield return null;
            elapsed += Time.deltaTime;
        }
        progressBar.Hide();
    }

    /// <summary>
    /// Called by the produce animation's end: the goods come out in front of the machine.
    /// </summary>
    public void PopItems()
    {
        Vector3 position = buildingPrefabScript.transform.position;
        for (int i = 0; i < batches; i++)
        {
            mapper.collectableItemsManager.InitItem(buildingObject.producedItemType, position + new Vector3(i * 0.5f, -1f, 0));
        }
        batches = 0;
        buildingPrefabScript.StopCraftAnimation();
    }

    protected override void UpdateLevelUI()
    {
        UpdateUpgradePanel();
        if (buildingObject.type == BuildingType.DoughMachine && buildingObject.Level > 1)
            Tutorial.Instance.ActionDone(ActionType.UPGRADEDOUGH);
        mapper.gameManager.TrackActions("upgrade*(" + buildingObject.type + "x" + buildingObject.Level + ")");
    }

    protected override Sprite GetSpriteByLevel(int level)
    {
        return levelsImage[level];
    }
}
