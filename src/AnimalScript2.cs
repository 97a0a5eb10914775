/*
 * Runs each animal from a per-frame Live coroutine that Go starts after setting life to the
 * AnimalObject's maximum. Each frame the animal either eats, which raises life and eats into its
 * target grass, or goes without, which lowers life, kills it at zero and sends a hungry animal
 * toward the closest grass. Reaching that grass (reachedTarget) sets eating and stops movement,
 * and StopEating undoes both. While not hungry, a timer drops the product through the collectable
 * items manager. Kill stops the coroutine, removes the animal from the manager and pushes it back
 * to the pool.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A farm animal living by its AnimalObject: hunger lowers its life, grass restores it, it lays
/// its product every productionTime while fed (at least half its life) and dies at zero life.
/// </summary>
public class AnimalScript2 : AnimalScript
{
    private Mapper mapper;
    public AnimalType animalType;
    private AnimalObject animalObject;
    private float life;
    private float productionTimer;
    private GrassScript targetGrass;
    private bool eating;

    protected override void Awake()
    {
        base.Awake();
        // The main camera has to carry the Mapper, as GameScene places it there.
        mapper = Camera.main.GetComponent<Mapper>();
    }

    /// <summary>
    /// Each call, including on a pooled object, rebuilds the AnimalObject and resets life, timer
    /// and eating state before restarting the loop.
    /// </summary>
    public void Go(Transform topLeftExtrem, Transform bottomRightExtrem)
    {
        animalObject = new AnimalObject(animalType);
        life = animalObject.lifeMax;
        productionTimer = 0;
        StopEating();
        Reset(topLeftExtrem, bottomRightExtrem);
        StartCoroutine(Live());
    }

    private bool Hungry()
    {
        // For example, with lifeMax 10 the animal is hungry below 5 but not at exactly 5.
        return life < animalObject.lifeMax / 2;
    }

    private IEnumerator Live()
    {
        while (true)
        {
            // Yields first, so the first update runs on the next frame.
            yield return null;
            float deltaTime = Time.deltaTime;
            if (eating)
            {
                // Clamped at lifeMax, so regeneration never overshoots.
                life = Mathf.Min(animalObject.lifeMax, life + animalObject.regenSpeed * deltaTime);
                // The inactive check comes first, so Eat is never called on a hidden patch. Eating
                // stops when the grass is gone, when Eat returns false, or when life is full.
                if (!targetGrass.gameObject.activeInHierarchy || !targetGrass.Eat(animalObject.eatSpeed * deltaTime) || life >= animalObject.lifeMax)
                {
                    StopEating();
                }
            }
            else
            {
                // Starting from a full life of 10 with hangerSpeed 0.5, an animal that never eats
                // reaches zero after 20 seconds.
                life -= animalObject.hangerSpeed * deltaTime;
                if (life <= 0)
                {
                    Kill();
                    yield break;
                }
                // goingToLockedTarget stops a new search every frame while the animal is already
                // heading somewhere.
                if (Hungry() && !goingToLockedTarget)
                {
                    CalculateClosestGrass(null);
                }
            }
            // The timer keeps counting while eating too, and pauses without resetting while
            // hungry.
            if (!Hungry())
            {
                productionTimer += deltaTime;
                if (productionTimer >= animalObject.productionTime)
                {
                    // Reset to 0 rather than reduced by productionTime, so any overshoot past the
                    // interval is dropped.
                    productionTimer = 0;
                    mapper.collectableItemsManager.InitItem(animalObject.product, transform.position);
                }
            }
        }
    }

    /// <summary>
    /// A hungry animal that is not eating heads for the closest grass; newGrass is the patch just
    /// planted, which the search includes.
    /// </summary>
    public void CalculateClosestGrass(GrassScript newGrass)
    {
        // Does nothing before Go has run, while eating, or when not hungry. That makes it a no-op
        // for most calls after grass is planted.
        if (animalObject == null || eating || !Hungry())
            return;
        GrassScript closest = null;
        float closestDistance = float.MaxValue;
        foreach (Transform child in mapper.grassManagerScript.transform)
        {
            GrassScript grass = child.GetComponent<GrassScript>();
            float distance = Vector2.Distance(transform.position, child.position);
            // The strict < means that on equal distances the first child found is kept.
            if (grass != null && child.gameObject.activeInHierarchy && distance < closestDistance)
            {
                closest = grass;
                closestDistance = distance;
            }
        }
        if (closest != null)
        {
            targetGrass = closest;
            LockPos(closest.transform);
        }
    }

    protected override void reachedTarget()
    {
        base.reachedTarget();
        // The patch may have been eaten or deactivated on the way. In that case eating stays off
        // and a later hungry frame searches again.
        if (targetGrass != null && targetGrass.gameObject.activeInHierarchy)
        {
            eating = true;
            speedScale = 0;
        }
    }

    private void StopEating()
    {
        eating = false;
        speedScale = 1;
        targetGrass = null;
    }

    public void Kill()
    {
        // Stopping the coroutines first keeps Live from running again after the animal leaves the
        // manager.
        StopAllCoroutines();
        StopEating();
        mapper.animalsManager.RemoveAnimal(animalObject);
        ObjectPool.Instance.PushToPool(gameObject, true, mapper.pool);
    }
}
