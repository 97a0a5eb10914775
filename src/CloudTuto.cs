/*
 * Places a tutorial speech bubble with a sprite, moves it onto a sorting layer, plays one of four
 * corner-specific show or hide animations, and can keep it on a moving Transform until hidden.
 * Show must run before HideAnimation, because the orient value stored by Show selects the matching
 * hide clip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;

public class CloudTuto : MonoBehaviour {
    bool inUI;
    string currentLayer;
    [SerializeField] Animator anim;
    [SerializeField] TextMeshPro hintText;
    [SerializeField] SpriteRenderer image;
    int orient;
    public void Show(Vector3 pos, Sprite img, string layer, int orientation, Transform follow = null)
    {
        // A zero vector keeps the current position, so a bubble that follows a target can be shown
        // without an explicit spot.
        if (pos != new Vector3())
        {
            transform.position = pos;
        }
        image.sprite = img;
        // The walk over every child runs only when the requested layer differs from the last one
        // applied.
        if (layer != currentLayer)
        {
            currentLayer = layer;
            SwitchLayer();
        }
        orient = orientation;
        ShowAnimation();
        StartCoroutine(Follow(follow));
    }

    void SwitchLayer()
    {
        hintText.sortingLayerID = SortingLayer.NameToID(currentLayer);
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.GetComponent<SpriteRenderer>() != null)
            {
                child.GetComponent<SpriteRenderer>().sortingLayerName = currentLayer;
            }
        }
    }
    void ShowAnimation()
    {
        // Orientations 1, 2 and 3 select TL, BR and BL; any other value, including 0, falls back
        // to TR.
        switch (orient)
        {
            case 1:
                anim.Play("showTL");
                break;
            case 2:
                anim.Play("showBR");
                break;
            case 3:
                anim.Play("showBL");
                break;
            default:
                anim.Play("showTR");
                break;
        }
        
    }
    public void HideAnimation()
    {
        // Stopping coroutines ends Follow, so the bubble stays where it is while the hide clip
        // plays.
        StopAllCoroutines();
        switch (orient)
        {
            case 1:
                anim.Play("hideTL");
                break;
            case 2:
                anim.Play("hideBR");
                break;
            case 3:
                anim.Play("hideBL");
                break;
            default:
                anim.Play("hideTR");
                break;
        }
    }
    public void Done()
    {
        Tutorial.Instance.ActionDone();
    }
    IEnumerator Follow(Transform following)
    {
        // A destroyed Unity object compares equal to null, so following ends once the target is
        // destroyed; a null target skips straight to one final frame wait.
        while(following != null) { 
            yield return new WaitForEndOfFrame();
            transform.position = following.position;
        }
        yield return new WaitForEndOfFrame();
    }
}
