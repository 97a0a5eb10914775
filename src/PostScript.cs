using UnityEngine;

/// <summary>
/// The posts birds land on.
/// </summary>
public class PostScript : MonoBehaviour
{
    public Transform[] posts;

    public int postPositionsNumber
    {
        get { return posts.Length; }
    }
}
