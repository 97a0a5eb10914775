using System.Collections;
using UnityEngine;

/// <summary>
/// A good lying in the field. A tap or a dog stores it in the warehouse when there is room; left
/// alone it spoils after its lifelength.
/// </summary>
public class ItemScript : MonoBehaviour, IPoolObject
{
    protected Mapper mapper;
    public ItemType itemType;
    public bool collectableByDog = true;
    public DogScript targettingDog;
    protected ItemObject itemObject;

    protected virtual void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
    }

    public virtual void Init()
    {
        itemObject = new ItemObject(itemType);
        targettingDog = null;
        StartCoroutine("Spoil");
    }

    protected IEnumerator Spoil()
    {
        yield return new WaitForSeconds(itemObject.lifelength);
        ObjectPool.Instance.PushToPool(gameObject, true, mapper.pool);
    }

    protected Sprite WarehouseSprite()
    {
        return transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// True when the warehouse has room for it; showCloud makes a refusal show the warehouse cloud.
    /// </summary>
    public virtual bool IsAbleToBeCollected(bool showCloud)
    {
        return mapper.warehouseScript.IsThereSpaceInWarehouse(itemObject, transform.position, WarehouseSprite(), showCloud);
    }

    public virtual bool Collect()
    {
        if (!IsAbleToBeCollected(true))
            return false;
        mapper.warehouseScript.AddItem(itemObject);
        mapper.missionManager.ActionDone(MissionAction.Collect, (int)itemType, 1);
        Tutorial.Instance.ActionDone(ActionType.COLLECTITEM);
        if (itemType == ItemType.Dough)
            Tutorial.Instance.ActionDone(ActionType.COLLECTDOUGH);
        StopAllCoroutines();
        targettingDog = null;
        ObjectPool.Instance.PushToPool(gameObject, true, mapper.pool);
        return true;
    }
}
