/*
 * Moves one pooled bird from arrival to departure. Go stores the escape point, claims a post and
 * starts a coroutine that flies the bird there and, once it has landed, times its cage. Each tap
 * through Collect does one of three things: it ignores a bird still in flight, raises the cage one
 * level and restarts the timer, or stores the bird once the level has reached the last index of
 * waitToEscape. A timeout flies the bird to escapePos before Leave, and storing calls Leave at
 * once; either way the birds manager's count drops and the bird goes back to the pool.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A bird lands on a free post. Each tap builds its cage one level; a cage left longer than
/// waitToEscape[level] breaks and the bird flies off; a tap on a full cage stores the bird.
/// </summary>
public class BirdScript : ItemScript
{
    public BirdType birdType = BirdType.Bird1;
    public float flySpeed = 4f;
    private Transform post;
    private Cage cage;
    private int cageLevel;
    private float cageTime;
    private bool landed;
    private Vector3 escapePos;

    public override void Init()
    {
        itemObject = new BirdObject(birdType);
        cage = null;
        cageLevel = 0;
        landed = false;
    }

    public void Go(Vector3 escapePos)
    {
        this.escapePos = escapePos;
        post = FreePost();
        StartCoroutine(FlyToPost());
    }

    /// <summary>
    /// Returns the first post in list order that no other bird under the same parent holds. This
    /// bird's own post is skipped in the check. Returns null when every post is taken.
    /// </summary>
    private Transform FreePost()
    {
        foreach (Transform candidate in mapper.postScript.posts)
        {
            bool taken = false;
            foreach (BirdScript bird in transform.parent.GetComponentsInChildren<BirdScript>())
            {
                taken |= bird != this && bird.post == candidate;
            }
            if (!taken)
                return candidate;
        }
        return null;
    }

    private IEnumerator FlyToPost()
    {
        // Plain equality ends the loop, because MoveTowards lands exactly on the target once it is
        // within one step.
        while (transform.position != post.position)
        {
            transform.position = Vector3.MoveTowards(transform.position, post.position, flySpeed * Time.deltaTime);
            yield return null;
        }
        landed = true;
        while (true)
        {
            yield return null;
            // The timer only runs while a cage exists. With a waitToEscape of length 3, the first
            // tap makes a cage at level 1, timed against waitToEscape[1]. The second tap gives
            // level 2, timed against waitToEscape[2], and the third tap stores the bird.
            if (cage != null)
            {
                cageTime += Time.deltaTime;
                if (cageTime > ((BirdObject)itemObject).waitToEscape[cageLevel])
                {
                    cage.Distroy();
                    cage = null;
                    landed = false;
                    StartCoroutine(Escape());
                    yield break;
                }
            }
        }
    }

    private IEnumerator Escape()
    {
        post = null;
        while (transform.position != escapePos)
        {
            transform.position = Vector3.MoveTowards(transform.position, escapePos, flySpeed * Time.deltaTime);
            yield return null;
        }
        Leave();
    }

    private void Leave()
    {
        // Stopping every coroutine ends the cage timer loop, so a stored bird cannot later escape
        // from the pool.
        StopAllCoroutines();
        post = null;
        mapper.birdsManager.DecreaseBirdNumber();
        ObjectPool.Instance.PushToPool(gameObject, true, mapper.pool);
    }

    public override bool Collect()
    {
        // A bird still flying counts the tap as handled and changes nothing.
        if (!landed)
            return true;
        if (cageLevel >= ((BirdObject)itemObject).waitToEscape.Length - 1)
        {
            // If the check refuses, the tap is rejected and the bird and its cage stay as they
            // are.
            if (!IsAbleToBeCollected(true))
                return false;
            mapper.warehouseScript.AddItem(itemObject);
            mapper.missionManager.ActionDone(MissionAction.Collect, itemObject.type, 1);
            mapper.birdsManager.DistroyCage(cage.gameObject);
            Leave();
            return true;
        }
        if (cage == null)
        {
            cage = mapper.birdsManager.InitCage().GetComponent<Cage>();
            cage.InitCage(transform.position, transform.localPosition);
        }
        // The level rises before SetLevel, so a new cage is shown at level 1, never at 0.
        cageLevel++;
        cage.SetLevel(cageLevel);
        cageTime = 0;
        return true;
    }
}
