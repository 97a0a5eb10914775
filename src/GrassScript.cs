using UnityEngine;

/// <summary>
/// A patch of grass that animals eat away; it shrinks as it is eaten and goes back to the pool
/// when nothing is left.
/// </summary>
public class GrassScript : MonoBehaviour, IPoolObject
{
    public float amount = 100;
    private float left;

    public void Init()
    {
        left = amount;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Returns false once the patch is gone.
    /// </summary>
    public bool Eat(float quantity)
    {
        left -= quantity;
        if (left <= 0)
        {
            Mapper mapper = Camera.main.GetComponent<Mapper>();
            ObjectPool.Instance.PushToPool(gameObject, true, mapper.pool);
            return false;
        }
        float scale = 0.5f + 0.5f * left / amount;
        transform.localScale = new Vector3(scale, scale, 1);
        return true;
    }
}
