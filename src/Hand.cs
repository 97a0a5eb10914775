/*
 * Shows a sprite pointer by scaling it to one and hides it by scaling to zero, choosing the UI or
 * "Sort animals" layer; converting through Vector2 sets z to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Hand : MonoBehaviour {
    public void Show(Vector3 pos, bool inUI)
    {
        transform.position = new Vector2(pos.x, pos.y);
        transform.localScale = new Vector3(1, 1, 1);
        if(inUI)  gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
        else  gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Sort animals";
    }
    public void Hide()
    {
        transform.localScale = new Vector3(0, 0, 0);
    }
}
