/*
 * Spawns collectable items from the pool under this transform, drops shop items by parachute into
 * the animal area and lets dogs claim the nearest free item. Items are ordered by SortElement from
 * their local positions. A dog's claim is stored on the item's targettingDog, so a closer dog can
 * take the item and the displaced dog then searches again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectableItemsManager : MonoBehaviour
{
    private Mapper mapper;
    private RectTransform shopInitPosition;
    public Transform topLeft;
    public Transform bottomRight;

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
        shopInitPosition = mapper.shopItemInitPos;
    }

    void Start()
    {
        // Registers the Egg, Meat, Pizza and Tomat prefabs with the pool, with a count of 1 each.
        ObjectPool.Instance.AddToPool(mapper.GetPrefabByItemType(ItemType.Egg), 1, mapper.pool);
        ObjectPool.Instance.AddToPool(mapper.GetPrefabByItemType(ItemType.Meat), 1, mapper.pool);
        ObjectPool.Instance.AddToPool(mapper.GetPrefabByItemType(ItemType.Pizza), 1, mapper.pool);
        ObjectPool.Instance.AddToPool(mapper.GetPrefabByItemType(ItemType.Tomat), 1, mapper.pool);
    }

    public bool CollectItem(GameObject item)
    {
        return item.GetComponent<ItemScript>().Collect();
    }

    public GameObject InitItem(ItemType itemType, Vector3 position)
    {

        // Items always sit at z 0, whatever the caller passes.
        position.z = 0;
        GameObject prefab = mapper.GetPrefabByItemType(itemType);

        GameObject item = ObjectPool.Instance.PopFromPool(prefab, false, true, transform);
        item.transform.SetParent(transform);
        // Restarts the popup state from time 0 so a reused pooled item animates again; layer -1
        // lets the Animator find the state by name.
        item.GetComponent<Animator>().Play("popup", -1, 0);
        item.transform.position = position;
        item.GetComponent<SortElement>().Sort(item.transform.localPosition);

        // Every new item offers the collect hint, and dough also offers its own.
        Tutorial.Instance.ShowHint(ActionType.COLLECTITEM, position, null);
        if (itemType == ItemType.Dough)
        {
            Tutorial.Instance.ShowHint(ActionType.COLLECTDOUGH, position, null);
        }

        return item;
    }

    public GameObject InitShopItem(ItemType itemType)
    {
        Vector3 position = GetARandomInitPosition();
        GameObject item = InitItem(itemType, position);

        Vector2 randomFinalPos = GetARandomFinalPosition(item.transform.position);
        // The item drops straight down: the final x equals its start x and only y is drawn from
        // the animal area.
        item.GetComponent<ShopItemScript>().StartParachute(randomFinalPos);
        
        Vector2 localFinalPos = mapper.collectableItemsManager.transform.InverseTransformPoint(randomFinalPos);
        // Sorting is redone with the landing point, so the item is ordered by where it ends up.
        item.GetComponent<SortElement>().Sort(localFinalPos);

        return item;
    }

    public void InitShopItems(Dictionary<ItemType, int> items)
    {
        foreach(KeyValuePair<ItemType, int> item in items)
        {
            for (int i = 0; i < item.Value; i++)
            {
                InitShopItem(item.Key);
            }
        }
    }

    public Vector2 GetARandomInitPosition()
    {
        float minX = topLeft.position.x;
        float maxX = bottomRight.position.x;
        // y is drawn inside shopInitPosition's local rect and converted to world space, then x is
        // replaced by a world x between topLeft and bottomRight.
        float minY = shopInitPosition.rect.y;
        float maxY = shopInitPosition.rect.y + shopInitPosition.rect.size.y;
        Vector2 pos = new Vector2(0, UnityEngine.Random.Range(minY, maxY));
        pos = shopInitPosition.TransformPoint(pos);
        pos.x = UnityEngine.Random.Range(minX, maxX);
        return pos;
    }

    public Vector2 GetARandomFinalPosition(Vector3 position)
    {
        float yPos = mapper.animalArea.RandomizePosition().y;
        Vector2 finalPos = new Vector2(position.x, yPos);
        return finalPos;
    }

    public Transform GetClosestCollectable(Vector3 position, DogScript dogScript)
    {
        SortedList<float, Transform> collectables = GetCollectablesSortedWithDistanceByDogs(position);
        if(collectables.Count == 0)
        {
            // Also reached when every child is inactive or not collectable by dogs.
            return null;
        }
        Transform closest = null;
        foreach (KeyValuePair<float, Transform> col in collectables)
        {
            ItemScript itemScript = col.Value.GetComponent<ItemScript>();
            // Candidates are tried nearest first; the first active item that is dog-collectable
            // and can be collected is taken unless another dog holds a stronger claim.
            if (col.Value.gameObject.activeInHierarchy && itemScript.collectableByDog && itemScript.IsAbleToBeCollected(false))
            {
                if(col.Value.GetComponent<ItemScript>().targettingDog != null)
                {
                    float distanceToOtherTarget = Vector2.Distance(col.Value.GetComponent<ItemScript>().targettingDog.transform.localPosition, col.Value.localPosition);
                    // The other dog keeps its claim when it is nearer than this dog's distance
                    // plus 10: at distance 30, a rival at 35 keeps the item and a rival at 50
                    // loses it.
                    if (distanceToOtherTarget < col.Key + 10)
                    {
                        continue;
                    }
                }

                closest = col.Value;
                break;
            }
        }
        if (closest != null)
        {
            DogScript oldDogScript = null;
            if (closest.GetComponent<ItemScript>().targettingDog != null)
            {
                oldDogScript = closest.GetComponent<ItemScript>().targettingDog;
            }
            // The claim moves to this dog, and the displaced dog recomputes its own target.
            closest.GetComponent<ItemScript>().targettingDog = dogScript;
            if (oldDogScript != null)
            {
                oldDogScript.CalculateClosestCollectable();
            }
        }
        return closest;
    }

    private SortedList<float, Transform> GetCollectablesSortedWithDistanceByDogs(Vector3 position)
    {
        SortedList<float, Transform> list = new SortedList<float, Transform>();
        foreach (Transform col in transform)
        {
            if (col.GetComponent<ItemScript>().collectableByDog && col.gameObject.activeInHierarchy)
            {
                // The given point is compared with each child's local position, so it has to be in
                // this transform's local space.
                float distance = Vector2.Distance(position, col.localPosition);
                // An item at exactly the same distance as one already listed is dropped, since
                // sorted-list keys must be unique.
                if (!list.ContainsKey(distance))
                    list.Add(Vector2.Distance(position, col.localPosition), col);
            }
        }
        return list;
    }
}
