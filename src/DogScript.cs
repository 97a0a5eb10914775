using System.Collections;
using UnityEngine;

/// <summary>
/// A dog walks the field and brings the closest good into the warehouse, then picks the next.
/// </summary>
public class DogScript : AnimalScript
{
    private Mapper mapper;
    public DogType dogType;
    private Transform target;

    protected override void Awake()
    {
        base.Awake();
        mapper = Camera.main.GetComponent<Mapper>();
    }

    public void Go(Transform topLeftExtrem, Transform bottomRightExtrem)
    {
        target = null;
        Reset(topLeftExtrem, bottomRightExtrem);
        StartCoroutine(Seek());
    }

    /// <summary>
    /// Looks again whenever the target is gone, another dog took it over or the dog was out of the
    /// field when it chose it (LockPos then does not lock).
    /// </summary>
    private IEnumerator Seek()
    {
        while (true)
        {
            if (!goingToLockedTarget || target == null || !target.gameObject.activeInHierarchy || target.GetComponent<ItemScript>().targettingDog != this)
            {
                CalculateClosestCollectable();
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Its own target is let go first, else the search would skip it as taken.
    /// </summary>
    public void CalculateClosestCollectable()
    {
        if (target != null && target.GetComponent<ItemScript>().targettingDog == this)
            target.GetComponent<ItemScript>().targettingDog = null;
        target = mapper.collectableItemsManager.GetClosestCollectable(transform.position, this);
        if (target != null)
            LockPos(target);
        else
            goingToLockedTarget = false;
    }

    protected override void reachedTarget()
    {
        base.reachedTarget();
        if (target != null && target.gameObject.activeInHierarchy)
        {
            ItemScript item = target.GetComponent<ItemScript>();
            item.targettingDog = null;
            item.Collect();
        }
        CalculateClosestCollectable();
    }

    public void Die()
    {
        StopAllCoroutines();
        if (target != null && target.GetComponent<ItemScript>().targettingDog == this)
            target.GetComponent<ItemScript>().targettingDog = null;
        target = null;
    }
}
