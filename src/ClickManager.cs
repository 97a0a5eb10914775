/*
 * Polls the mouse every frame and turns a press at a world point into collecting items, planting
 * grass at a spray place or invoking a custom button. Hits come from all 2D colliders under the
 * pointer; collectables take priority, and the other actions fire only on the frame the button
 * goes down.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Analytics;
using System.Collections;

public class ClickManager : MonoBehaviour {
    private Mapper mapper;
    private GrassManagerScript grassManagerScript;
    private CollectableItemsManager collectableItemsManager;
    public itemCollector itemCollector;

    void Awake()
    {
        mapper = Camera.main.GetComponent<Mapper>();
        grassManagerScript = mapper.grassManagerScript;
        collectableItemsManager = mapper.collectableItemsManager;

        // Listening starts in Awake and loops for as long as the coroutine runs.
        StartCoroutine(ClickListen());
    }

    IEnumerator ClickListen()
    {
        while (true)
        {
            // ClickEvent runs on every held frame, not just on press, and never during a fade.
            if (Input.GetMouseButton(0) && !Fade.fadeActive)
            {
                ClickEvent();
            }

            yield return null;
        }
    }

    public void ClickEvent()
    {
        bool clickOnCollectable = false;
        bool clickOnSprayPlace = false;
        bool clickOnGrass = false;
        GameObject clickOnButton = null;

        Vector3 pos = Input.mousePosition;
        // z 5 is the distance from the camera used by the screen-to-world conversion.
        pos.z = 5;

        Vector2 touchPos = Camera.main.ScreenToWorldPoint(pos);
        Collider2D[] cols = Physics2D.OverlapPointAll(touchPos);
		if (cols.Length > 0)
		{
			foreach (Collider2D col in cols)
			{
				if (col.gameObject.CompareTag("Grass"))
					clickOnGrass = true;
				if (col.gameObject.CompareTag("Collectable"))
				{
					clickOnCollectable = true;
                    // Birds are collected only on the press frame; other collectables are taken on
                    // any held frame, so dragging across several collects each.
                    if (col.GetComponent<BirdScript>())
                    {
                        if(Input.GetMouseButtonDown(0))
                        {
                            if (!collectableItemsManager.CollectItem(col.gameObject))
                            {
                                // When Collect returns false, the warehouse's NoticeMeSenpai is
                                // called.
                                mapper.warehouseScript.NoticeMeSenpai();
                            }
                        }
                    }
                    else if(!collectableItemsManager.CollectItem(col.gameObject))
                    {
                        mapper.warehouseScript.NoticeMeSenpai();
                    }
				}
			}

			if (!clickOnCollectable)
			{
                if(Input.GetMouseButtonDown(0))
                {
                    // Only the first overlapping collider decides spray place or button, so overlap
                    // order matters when colliders stack; grass anywhere under the tap counts.
                    if (cols[0].gameObject.CompareTag("Grass"))
                    {
                        clickOnGrass = true;
                        // Each of these press-down hits clears the building awaiting upgrade
                        // confirmation.
                        mapper.gameManager.ConfirmingUPBuilding = null;
                    }
                    else if (cols[0].gameObject.name.Equals("GrassCollider"))
                    {
                        clickOnSprayPlace = true;
                        mapper.gameManager.ConfirmingUPBuilding = null;
                    }
                    else if (cols[0].gameObject.CompareTag("CustomButton"))
                    {
                        clickOnButton = cols[0].gameObject;
                        mapper.gameManager.ConfirmingUPBuilding = null;
                    }
                }               						
			}
		}

		if (clickOnCollectable)
        {
        }
        else if (clickOnSprayPlace)
        {
            // Grass is planted only when no grass collider lies under the tap, and it gets the
            // screen position rather than the world point.
            if (!clickOnGrass)
            {
                grassManagerScript.initGrass(Input.mousePosition);
            }
        }
        else if (clickOnButton != null)
        {
            OnClick onClick = clickOnButton.GetComponent<OnClick>();
            if(onClick != null)
            {
                onClick.InvokeClick();
            }
            else
            {
                // A tagged button without OnClick only logs an error.
                Debug.LogError("No OnClick script on " + clickOnButton.name);
            }
        }
    }
}
