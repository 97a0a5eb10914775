using UnityEngine;

/// <summary>
/// The field animals live in, between two corners.
/// </summary>
public class AnimalArea : MonoBehaviour
{
    public Transform topLeft;
    public Transform bottomRight;

    public Vector3 RandomizePosition()
    {
        return new Vector3(Random.Range(topLeft.position.x, bottomRight.position.x), Random.Range(bottomRight.position.y, topLeft.position.y), 0);
    }
}
