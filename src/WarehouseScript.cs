/*
 * Keeps the warehouse's item counts in the shared WarehouseObject and shows them on screen as
 * boxes. Every add or remove edits the count dictionary, then UpdateGridElements rebuilds the box
 * list from the counts, refills the grid from the object pool and redraws the fill bar.
 * IsThereSpaceInWarehouse checks an item's space against unused boxes and part-filled boxes of
 * that item, and can pop up a warning cloud. SetUp must come before any other call, since each
 * method reads warehouseObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WarehouseScript : UpgradableScript {
    private WarehouseObject      warehouseObject;
    public GridLayoutGroup gridItems;
    public Image   barAmount;
    public Animator progressBarAnim;
    public GameObject           gridElement;
    public GridLayoutGroup      grid;

    public Animator       warehouseAnim;
    public Transform      cloud;
    public Transform      cloud2;
    public Image          warehouseLvlCloud;
    public Image          ItemInCloud;
    public Image         warehouseLvlCloud2;
    public Image          ItemInCloud2;

    public Sprite[] wareHouseLevelsImage = new Sprite[5];

    public void AddItem(ItemObject item) {
        this.AddItems (item, 1);

        if (Tutorial.Instance.TutoLevel == 1) {

        }
    }

    public void AddItems(ItemObject item, int number) {
        if (warehouseObject.warehouseItems.ContainsKey (item)) {
            warehouseObject.warehouseItems [item] += number;
        } else {
            warehouseObject.warehouseItems.Add (item, number);
        }

        // The whole box list and grid are rebuilt on every change, not only the boxes of this
        // item.
        UpdateGridElements ();
    }

    public void RemoveItem(ItemObject item) {
        RemoveItems (item, 1);
    }

    public void RemoveItems(ItemObject item, int number) {
        if (warehouseObject.warehouseItems.ContainsKey (item)) {
            // A count that would reach zero or below drops the entry: holding 3 and removing 5
            // leaves none, with no error.
            if (warehouseObject.warehouseItems [item] > number) {
                warehouseObject.warehouseItems [item] -= number;
            } else {
                warehouseObject.warehouseItems.Remove (item);
            }
        } else {
            // A missing item only logs; the grid is still rebuilt below.
            Debug.LogError ("No item in warehouse");
        }
        UpdateGridElements ();
    }

    public bool IsThereSpaceInWarehouse(ItemObject itemObject, Vector3 posItem, Sprite itemImage, bool showCloud = false) {
        // Room in wholly unused boxes: with 10 boxes allowed, 7 in use and a capacity of 20 each,
        // (10 - 7) * 20 = 60.
        float emptySpaceForABox = (warehouseObject.maxBoxesNumber - warehouseObject.boxes.Count) * warehouseObject.maxBoxesCapacity;

        if (itemObject.spaceWarehouse <= emptySpaceForABox) {
            return true;
        }

        // Otherwise one part-filled box of the same item may add its unused room: with 60 free and
        // a box holding 15 of 20, the limit becomes 65. Boxes are tried one at a time and never
        // summed.
        foreach (WarehouseBoxUI warehouseBoxUI in warehouseObject.boxes) {
            if (warehouseBoxUI.itemObject.Equals (itemObject) && warehouseBoxUI.capacity <= warehouseObject.maxBoxesCapacity) {
                float newSpace = emptySpaceForABox + warehouseObject.maxBoxesCapacity - warehouseBoxUI.capacity;
                if (itemObject.spaceWarehouse <= newSpace) {
                    return true;
                }
            }
        }

        // Reached only when nothing fits; the cloud chosen by the sign of posItem.x shows the
        // item's image.
        if (showCloud) {
            SoundManager.Play(errorSound, Vector3.zero);
            if (posItem.x > 0) {
                cloud.position = posItem;
                ItemInCloud.sprite = itemImage;
                cloud.GetComponent<Animator>().Play("popup");
            } else {
                cloud2.position = posItem;
                ItemInCloud2.sprite = itemImage;
                cloud2.GetComponent<Animator>().Play("popup");
            }
        }

        return false;
    }

    public int GetItemNumberInWarehouse(ItemObject item) {
        if (warehouseObject.warehouseItems.ContainsKey(item)) {
            return warehouseObject.warehouseItems [item];
        } 

        // Absent items count as zero.
        return 0;
    }

    public Dictionary<ItemObject, int> GetWarehouseItems() {
        // Returns the live dictionary, so edits made through it skip the grid rebuild.
        return warehouseObject.warehouseItems;
    }

    /// <summary>
    /// Fill is used boxes over allowed boxes, and the animator gets 0.9 minus that: 7 of 10 gives
    /// 0.7 and 0.2.
    /// </summary>
    public void UpdateBarAmountUI() {
        this.barAmount.fillAmount = warehouseObject.boxes.Count / (float) warehouseObject.maxBoxesNumber;
        this.progressBarAnim.SetFloat ("ammount", 0.9f - this.barAmount.fillAmount);
    }

    private void UpdateGridElements() {
        this.UpdateBoxes ();
        // childCount is read once, so the loop runs once per child present at the start and always
        // hands the first child to the pool.
        int childCount = this.grid.transform.childCount;
        for (int index = 0; index < childCount; ++index) {
            ObjectPool.Instance.PushToPool(this.grid.transform.GetChild(0).gameObject, true, this.mapper.pool);
        }
        // One pooled grid element per box, scaled like the prefab.
        foreach (WarehouseBoxUI warehouseBoxUI in warehouseObject.boxes) {
            GameObject go = ObjectPool.Instance.PopFromPool(this.gridElement, false, true, this.grid.transform);
            go.transform.localScale = this.gridElement.transform.localScale;
            Sprite sprite;
            // Types of 200 and above are looked up as bird types and lower ones as item types;
            // either prefab needs a child named warehouseImg with a SpriteRenderer.
            if (warehouseBoxUI.itemObject.type >= 200) {
                sprite = this.mapper.GetPrefabByBirdType ((BirdType)warehouseBoxUI.itemObject.type).transform.FindChild ("warehouseImg").GetComponent<SpriteRenderer>().sprite;
            } else {
                sprite = this.mapper.GetPrefabByItemType((ItemType)warehouseBoxUI.itemObject.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
            }
            go.GetComponent<WarehouseGridElementScript>().SetUp(warehouseBoxUI.itemObject.warehouseColor, sprite);
        }
        this.UpdateBarAmountUI();
    }

    private void UpdateBoxes() {
        // Boxes come only from the counts, so the list is cleared and built again each time.
        this.warehouseObject.boxes.Clear();
        foreach (KeyValuePair<ItemObject, int> keyValuePair in this.warehouseObject.warehouseItems) {
            // Each item's total space is cut into boxes of at most maxBoxesCapacity: 5 items of
            // space 6 with capacity 20 make 30, split into boxes of 20 and 10. An item taking no
            // space makes no box.
            float capacity = keyValuePair.Value * keyValuePair.Key.spaceWarehouse;
            while (capacity > 0f) {
                float cap = capacity > this.warehouseObject.maxBoxesCapacity ? this.warehouseObject.maxBoxesCapacity : capacity;
                this.warehouseObject.boxes.Add(new WarehouseBoxUI (keyValuePair.Key, cap));
                capacity -= cap;
            }
        }
    }

    public void SetUp(WarehouseObject warehouseObject) {
        // The field is set before base.SetUp, so it is ready if the base setup reaches the
        // overrides here.
        this.warehouseObject = warehouseObject;
        base.SetUp (warehouseObject);
    }

    protected override Sprite GetSpriteByLevel(int level) {
        return this.mapper.GetSpriteByWarehouseLevel (level);
    }

    protected override void UpdateLevelUI() {
        // Applies the current level's stats before anything below reads them; the price shown is
        // for the next level.
        warehouseObject.initByLevel (warehouseObject.Level);
        priceText.Number = warehouseObject.GetPriceByLevel (warehouseObject.Level + 1);

        if (warehouseObject.Level > 0) {
            levelText.Number = warehouseObject.Level;
            levelText.transform.parent.localScale = Vector3.one;
        } else { 
            levelText.transform.parent.localScale = Vector2.zero;
        }
            
        // Both clouds take the sprite at the level's index, so wareHouseLevelsImage needs an entry
        // for every reachable level.
        warehouseLvlCloud.sprite = wareHouseLevelsImage[warehouseObject.Level];
        warehouseLvlCloud2.sprite = wareHouseLevelsImage[warehouseObject.Level];

        // At the top level the upgrade panel is hidden; otherwise it is redrawn against current
        // gold.
        if (upgradbleObject.Level >= upgradbleObject.levelMax) {
            panel.gameObject.SetActive(false);
        } else {
            panel.gameObject.SetActive(true);
            this.UpdatePanelUI(this.mapper.gameManager.Gold);
        }
        this.warehouseAnim.Play("level" + upgradbleObject.Level);
        // Rebuilding the grid here picks up any change in box limits from the new level.
        this.UpdateGridElements();

        if (warehouseObject == null)
            return;
        this.mapper.gameManager.TrackActions("upgrade*(warehousex" + this.warehouseObject.Level + ")");
    }

    public void NoticeMeSenpai() {
        // Plays notice on layer 1 from its start, restarting it if it is already running.
        this.warehouseAnim.Play("notice", 1, 0.0f);
    }
}
