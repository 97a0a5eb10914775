/*
 * Tracks one mission goal: an action, an optional item type and a target count, with a Progress
 * property that keeps valid in step with progress against the goal. Missions compare equal by
 * action and item type alone.
 */
using UnityEngine;

public class MissionObject{

    public MissionAction missionAction; //type of mission
    public int type; //type of item (from ItemType enum)
    public int goal; //producing N items
    private int _progress; //producing N items

    public bool valid; // true if mission goal reached

    public MissionObject() { }

    public MissionObject(MissionAction missionAction, int type, int quantity)
    {
        this.missionAction = missionAction;
        this.type = type;
        this.goal = quantity;
    }

    public MissionObject(MissionAction missionAction, int quantity)
    {
        this.missionAction = missionAction;
        // -1 marks a mission that has no item type.
        this.type = -1;
        this.goal = quantity;
    }

    public int Progress
    {
        get { return _progress; }
        set
        {
            // Each assignment recomputes valid, so lowering progress below the goal clears it
            // again; with goal 5, progress 5 sets valid and progress 4 clears it.
            _progress = value;
            if (Progress >= goal)
                valid = true;
            else
                valid = false;
        }
    }

    // Override standard comparer
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        MissionObject p = obj as MissionObject;
        if ((object)p == null)
        {
            return false;
        }
        return Equals(p);
    }
    public bool Equals(MissionObject item)
    {
        if ((object)item == null)
        {
            return false;
        }
        // Goal and progress are ignored, so two missions with the same action and item type match
        // even with different targets.
        return item.type == this.type && item.missionAction == this.missionAction;
    }

    // Override standard getHashCode of System.Object
    public override int GetHashCode()
    {
        int hash = 13;
        hash = (hash * 7) + type.GetHashCode();
        hash = (hash * 7) + missionAction.GetHashCode();
        return hash;
    }
}
