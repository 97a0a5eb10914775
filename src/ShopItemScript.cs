using System.Collections;
using UnityEngine;

/// <summary>
/// A bought good: it falls by parachute and can be collected once it has landed; it starts to
/// spoil only then.
/// </summary>
public class ShopItemScript : ItemScript
{
    public float fallSpeed = 3f;
    private bool landed = true;

    public void StartParachute(Vector2 finalPos)
    {
        StopCoroutine("Spoil");
        landed = false;
        StartCoroutine(Fall(finalPos));
    }

    private IEnumerator Fall(Vector2 finalPos)
    {
        while ((Vector2)transform.position != finalPos)
        {
            transform.position = Vector2.MoveTowards(transform.position, finalPos, fallSpeed * Time.deltaTime);
            yield return null;
        }
        landed = true;
        StartCoroutine("Spoil");
    }

    public override bool IsAbleToBeCollected(bool showCloud)
    {
        return landed && base.IsAbleToBeCollected(showCloud);
    }
}
