/*
 * Shows one mission row. SetUp picks the row's icon from the mission's numeric type and fills in
 * the progress and goal numbers. UpdateUI then switches the row between an in-progress view and a
 * done view. The first time progress reaches the goal while the done marker is still hidden and
 * finished is false, UpdateUI starts the MissionAccomplished coroutine, which scales the row up to
 * 2, plays the sound and firework, then scales it back down to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MissionListElementScript : MonoBehaviour
{
    public Mapper mapper;
    public MissionObject missionObject;
    public IntToImage progressText;
    public IntToImage goalText;
    public GameObject done;
    public Image imageMission;
    public Image shadowMission;
    public ParticleSystem firework;
    public SFX missionCompletedSound;
    /// <summary>
    /// Multiplied by Time.deltaTime to give the per-frame easing fraction; at 10 with a 0.016 s
    /// frame the fraction is 0.16.
    /// </summary>
    public float speed = 10f;

    public void UpdateUI(int progress, bool finished)
    {
        if (missionObject != null)
        {
            // Below the goal the stored progress is updated; at or above it,
            // missionObject.Progress is left as it was.
            if (progress < missionObject.goal)
            {
                missionObject.Progress = progress;
                progressText.Number = progress;

                done.SetActive(false);
                goalText.gameObject.SetActive(true);
                progressText.gameObject.SetActive(true);
            }
            else
            {
                // done is still inactive on the first call that reaches the goal, so the
                // celebration starts once; later calls find done active and skip it.
                if (!done.activeInHierarchy && !finished)
                {
                    StartCoroutine("MissionAccomplished");
                }
                done.SetActive(true);
                progressText.gameObject.SetActive(false);
            }
        }
    }

    public void SetUp(MissionObject missionObject)
    {
        this.missionObject = missionObject;

        // Type ranges select the prefab family: 300 and up are dogs, 200 to 299 birds, 100 to 199
        // animals, 0 to 99 items; the number is cast unchanged into that enum.
        if (missionObject.type >= 300)
        {
            imageMission.sprite = mapper.GetPrefabByDogType((DogType)missionObject.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
        }
        else if (missionObject.type >= 200)
        {
            imageMission.sprite = mapper.GetPrefabByBirdType((BirdType)missionObject.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
        }
        else if (missionObject.type >= 100)
        {
            imageMission.sprite = mapper.GetPrefabByAnimalType((AnimalType)missionObject.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
        }
        else if (missionObject.type >= 0)
        {
            imageMission.sprite = mapper.GetPrefabByItemType((ItemType)missionObject.type).transform.FindChild("warehouseImg").GetComponent<SpriteRenderer>().sprite;
        }
        else
        {   // -1 for coins mission
            imageMission.sprite = mapper.coin;
        }
        progressText.Number = missionObject.Progress;
        goalText.Number = missionObject.goal;

        // The shadow copies whichever sprite the branches above chose, so this must come after
        // them.
        shadowMission.sprite = imageMission.sprite;
    }

    IEnumerator MissionAccomplished()
    {

        bool animationFinished = false;

        float scaleing = 1f;
        float targetZoom = 2f;

        // Two phases share this loop: the scale grows from 1 toward 2, then targetZoom flips to 1
        // and it shrinks back; the loop ends when the shrink snaps to 1.
        while (scaleing != targetZoom && !animationFinished)
        {


            if (targetZoom == 1f)
            {
                // From 2 toward 1 with value 0.16, this gives 1.9744. The easing never lands exactly
                // on 1, so it is snapped once within 0.01.
                scaleing = EaseInQuad(scaleing, targetZoom, speed * Time.deltaTime);
                if ((scaleing - targetZoom) < .01f)
                {
                    scaleing = targetZoom;
                }
                if (scaleing == targetZoom)
                {
                    animationFinished = true;
                }
            }
            if (targetZoom == 2f)
            {
                // From 1 toward 2 with value 0.16 this gives 1.2944; each frame restarts from the
                // current scale, so steps shrink near 2 until the 0.01 snap lands on it.
                scaleing = EaseOutQuad(scaleing, targetZoom, speed * Time.deltaTime);
                if ((targetZoom - scaleing) < .01f)
                {
                    scaleing = targetZoom;
                }
                if (scaleing == targetZoom)
                {
                    // The shrink branch sits above this one, so it first runs on the next frame
                    // rather than this one.
                    targetZoom = 1f;
                    SoundManager.Play(missionCompletedSound, Vector3.zero);
                    firework.Play();
                }
            }

            transform.localScale = new Vector3(scaleing, scaleing, scaleing);
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// Returns start plus the remaining change times value squared; since start is the running
    /// scale, the fraction applies afresh each frame.
    /// </summary>
    private static float EaseInQuad(float start, float end, float value)
    {
        end -= start;
        return end * value * value + start;
    }

    private static float EaseOutQuad(float start, float end, float value)
    {
        end -= start;
        return -end * value * (value - 2) + start;
    }
}
