/*
 * Drives a cage's animator: InitCage places and sorts it and starts building, SetLevel switches
 * build stage, Distroy plays destruction, and PushToPool hands the object to a BirdsManager
 * parent.
 */
using UnityEngine;

public class Cage : MonoBehaviour, IPoolObject {
    public SortElement sorting;
    public Animator anim;

    public void InitCage(Vector3 pos, Vector3 sortPos)
    {
        transform.position = pos;
        sorting.Sort(sortPos);
        anim.speed = 1;
        anim.Play("build1");
        anim.Play("shake");
    }

    public void SetLevel(int lvl)
    {
        anim.Play("build" + lvl);
        // Playback speed equals the level, so level 3 plays build3 three times as fast as level 1.
        anim.speed = lvl;
    }

    public void Distroy()
    {
        anim.speed = 1;
        anim.Play("distruction");
    }

    public void PushToPool()
    {
        // Nothing happens unless the parent carries a BirdsManager.
        if (transform.parent.GetComponent<BirdsManager>())
            transform.parent.GetComponent<BirdsManager>().DistroyCage(this.gameObject);
    }

    public virtual void Init() {  }
}
