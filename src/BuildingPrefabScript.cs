/*
 * Drives a building's craft, produce and idle animations and shows how many output items are
 * displayed. PrepareCrafting and PopItems forward to the owning BuildingScript, and the pool
 * interface's Init is empty.
 */
using UnityEngine;
using System.Collections;

public class BuildingPrefabScript : MonoBehaviour, IPoolObject {

    public BuildingScript buildingScript;
    private Animator animator;
    public bool syncronizeCraftProd = true;
    public SpriteRenderer[] itemsExport = new SpriteRenderer[5];

	// Use this for initialization
	void Awake () {
        animator = GetComponent<Animator>();
	}

    void OnEnable()
    {
        // Turns the Animator back on every time the object is enabled, including reuse from a
        // pool.
        animator.enabled = true;
    }

    public void PrepareCrafting()
    {
        buildingScript.PrepareCrafting();
    }

    public void StartCraftAnimation(float animationDuration, int prodNumber)
    {
        animator.Play("craft");
        AnimationClip producing = GetAnimationClip("produce");
        if(producing != null)
        {
            // Timed so produce ends with the craft: duration 10 s and a 2.5 s produce clip give a
            // 7.5 s wait.
            float startProduceTime = animationDuration - producing.length;
            StartCoroutine(StartProduceAnimation(startProduceTime));
        }
        // Of indices 0 to 4, the first prodNumber slots are shown and the rest hidden; prodNumber
        // 2 lights slots 0 and 1, and null slots are skipped.
        for (int i = 0; i < 5; i++)
        {
            if(itemsExport[i] != null)
            {
                if (i < prodNumber)
                {
                    itemsExport[i].enabled = true;
                }
                else
                {
                    itemsExport[i].enabled = false;
                }
            }
        }
    }

    public void StopCraftAnimation()
    {
        animator.Play("idle");
    }

    public void PopItems()
    {
        buildingScript.PopItems();
    }

    private IEnumerator StartProduceAnimation(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);
        animator.SetTrigger("Producing");
        if(!syncronizeCraftProd)
        {
            // When craft and produce are not kept in step, the animator jumps to endCraft right
            // after the trigger.
            animator.Play("endCraft");
        }
    }

    public AnimationClip GetAnimationClip(string name)
    {
        AnimationClip[] clips = this.animator.runtimeAnimatorController.animationClips;
        // Matches by substring, so the first clip in the controller's list whose name contains the
        // text wins.
        foreach (AnimationClip clip in clips)
        {
            if (clip.name.Contains(name))
            {
                return clip;
            }
        }
        return null;
    }

    #region poolObject Members

    public void Init()
    {
    }
    #endregion
}
