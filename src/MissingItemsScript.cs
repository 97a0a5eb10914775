/*
 * Shows up to four missing items in a popup cloud: Awake caches the four slot transforms and their
 * inner images, and DisplayItems plays the cloud animation and sound, fills one slot per missing
 * item type and hides the rest.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MissingItemsScript : MonoBehaviour
{
    private Mapper mapper;
    private Transform[] items;
    private Image[] itemsImg;
    private Sequence sequence;
    private Animator cloud;
    public SFX soundCloudPopup;

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();

        items = new Transform[4];
        itemsImg = new Image[4];

        cloud = gameObject.GetComponentInParent<Animator>();

        // The slot children must be named Item1 to Item4, each with an image child; a missing name
        // leaves null and the lookups below throw.
        items[0] = transform.FindChild("Item1");
        items[1] = transform.FindChild("Item2");
        items[2] = transform.FindChild("Item3");
        items[3] = transform.FindChild("Item4");
        itemsImg[0] = items[0].FindChild("image").GetComponent<Image>();
        itemsImg[1] = items[1].FindChild("image").GetComponent<Image>();
        itemsImg[2] = items[2].FindChild("image").GetComponent<Image>();
        itemsImg[3] = items[3].FindChild("image").GetComponent<Image>();
    }
    public void DisplayItems(Dictionary<ItemType, int> missingItems)
    {
        cloud.Play("popup");
        SoundManager.Play(soundCloudPopup);
        var i = 0;
        // Only the keys are shown and the counts are ignored; more than four entries would index
        // past the four-slot arrays.
        foreach (var itemToDisplay in missingItems)
        {
            items[i].gameObject.SetActive(true);
            items[i].GetComponent<Image>().sprite = mapper.GetPrefabByItemType(itemToDisplay.Key).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
            itemsImg[i].sprite = items[i].GetComponent<Image>().sprite;
            i++;
        }
        // Slots after the last filled one are hidden, e.g. two entries leave slots 2 and 3
        // inactive.
        for (int u = i; u < 4; u++)
        {
            items[u].gameObject.SetActive(false);
        }
    }
}
