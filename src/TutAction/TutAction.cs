/*
 * Serializable step and per-level step list, edited in the inspector; discOrient feeds CloudTuto's
 * show and hide corner.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TutAction
{
    [System.Serializable]
    public class Action
    {
        public ActionType name;
        public Sprite image;
        public bool inUI;
        public bool hand;
        public int discOrient;

    }
    [System.Serializable]
    public class TutoLevel
    {
        public int index;
        public List<Action> actions = new List<Action>();
    }
}
