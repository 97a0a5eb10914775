/*
 * Spawns birds from the pool at a fixed start point and sends each toward escapePos, on the
 * serialized one-shot delays plus an optional repeating period. birdsNumber caps live birds at the
 * post's position count, and DecreaseBirdNumber frees a slot.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class BirdsManager : MonoBehaviour
{
    Mapper mapper;
    public int birdsNumber;
    public List<float> birdsInitTime;
    public float periodicInitTime;

    public Transform escapePos;

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
        // Keeps the serialized times; the level's own times are added after Awake.
        birdsInitTime = birdsInitTime ?? new List<float>();
    }

    void Start()
    {
        // Each delay runs its own coroutine, so all delays count from Start together.
        foreach (float time in birdsInitTime)
        {
            StartCoroutine(DelayedInit(time));
        }
        // A period of zero turns off the repeating spawn.
        if (periodicInitTime != 0)
        {
            StartCoroutine(PeriodicInit(periodicInitTime));
        }
        ObjectPool.Instance.AddToPool(mapper.cage, 1, mapper.pool);
    }

    public GameObject InitCage()
    {
        GameObject prefab = mapper.cage;
        GameObject cage = ObjectPool.Instance.PopFromPool(prefab, false, true, transform);
        cage.transform.SetParent(transform);

        return cage;
    }

    public void DistroyCage(GameObject cage)
    {
        ObjectPool.Instance.PushToPool(cage, true, mapper.pool);
    }

    public void initBird(BirdType birdType)
    {
        // With 3 post positions and birdsNumber 3 the call returns without spawning.
        if (mapper.postScript.postPositionsNumber <= birdsNumber)
            return;
        birdsNumber++;
        GameObject prefab = mapper.GetPrefabByBirdType(birdType);
        GameObject bird = ObjectPool.Instance.PopFromPool(prefab, false, true, transform);
        bird.transform.SetParent(transform);
        bird.transform.position = mapper.birdsInitPos.position;
        Vector3 newPos = bird.transform.position;
        newPos.z = 0;
        // Position comes from birdsInitPos, then z is forced to 0.
        bird.transform.position = newPos;

        bird.GetComponent<BirdScript>().Go(escapePos.position);
    }

    public void DecreaseBirdNumber()
    {
        birdsNumber--;
    }

    IEnumerator DelayedInit(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        initBird(BirdType.Bird1);
    }

    IEnumerator PeriodicInit(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        initBird(BirdType.Bird1);
        // Restarts itself after each attempt, so spawning repeats every period, even when the cap
        // skips a bird.
        StartCoroutine(PeriodicInit(seconds));
    }
}
