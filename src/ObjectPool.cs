/*
 * Free copies are kept per prefab in freeObjects, and prefabOf remembers which prefab made each
 * copy, so PushToPool can find the right list from the copy alone. PopFromPool reuses the newest
 * free copy or builds a new one, reparents it, sets its active state, then calls Init on its
 * IPoolObject components. Only copies made here can be pushed back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of prefabs for reuse. A copy pushed back leaves its old parent and waits
/// under the pool until it is popped again.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until this component has woken, and a later pool's Awake
    /// replaces it.
    /// </summary>
    public static ObjectPool Instance;

    private Dictionary<GameObject, List<GameObject>> freeObjects = new Dictionary<GameObject, List<GameObject>>();
    private Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public void AddToPool(GameObject prefab, int count, Transform poolParent)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject go = NewCopy(prefab);
            PushToPool(go, true, poolParent);
        }
    }

    public GameObject PopFromPool(GameObject prefab, bool worldPositionStays, bool activate, Transform parent)
    {
        List<GameObject> free = GetFreeList(prefab);
        GameObject go;
        if (free.Count > 0)
        {
            // Taking from the end keeps RemoveAt cheap and hands out the copy that was pushed most
            // recently.
            go = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }
        else
        {
            go = NewCopy(prefab);
        }
        go.transform.SetParent(parent, worldPositionStays);
        go.SetActive(activate);
        // Init runs after the parent and active state are set, and it runs even when activate is
        // false.
        foreach (IPoolObject poolObject in go.GetComponents<IPoolObject>())
        {
            poolObject.Init();
        }
        return go;
    }

    /// <summary>
    /// A copy that is already waiting in the pool is not added twice.
    /// </summary>
    public void PushToPool(GameObject go, bool deactivate, Transform poolParent)
    {
        if (deactivate)
        {
            go.SetActive(false);
        }
        go.transform.SetParent(poolParent, false);
        // Indexing prefabOf throws KeyNotFoundException for any object that NewCopy did not
        // create.
        List<GameObject> free = GetFreeList(prefabOf[go]);
        if (!free.Contains(go))
        {
            free.Add(go);
        }
    }

    private GameObject NewCopy(GameObject prefab)
    {
        GameObject go = Instantiate(prefab);
        go.name = prefab.name;
        prefabOf[go] = prefab;
        return go;
    }

    private List<GameObject> GetFreeList(GameObject prefab)
    {
        if (!freeObjects.ContainsKey(prefab))
        {
            freeObjects.Add(prefab, new List<GameObject>());
        }
        return freeObjects[prefab];
    }
}
