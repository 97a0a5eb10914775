/*
 * Turns a tap into grass: it takes one unit of water, converts the screen position to the world
 * plane at z 0, takes a patch from the pool and tells the animals manager about it.
 */
using UnityEngine;

/// <summary>
/// Plants grass where the field is tapped, for one unit of water.
/// </summary>
public class GrassManagerScript : MonoBehaviour
{
    private Mapper mapper;
    public GameObject grassPrefab;

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
    }

    public void initGrass(Vector3 screenPos)
    {
        // Without water, the well is flagged and no grass is placed.
        if (!mapper.waterwellScript.ConsumeWater(1))
        {
            mapper.waterwellScript.NoticeMeSenpai();
            return;
        }
        Vector3 pos = Camera.main.ScreenToWorldPoint(screenPos);
        pos.z = 0;
        GameObject grass = ObjectPool.Instance.PopFromPool(grassPrefab, false, true, transform);
        grass.transform.position = pos;
        mapper.animalsManager.RecalculateClosestGrass(grass.GetComponent<GrassScript>());
        Tutorial.Instance.ActionDone(ActionType.PLENTGRASS);
        mapper.gameManager.TrackActions("grass");
    }
}
