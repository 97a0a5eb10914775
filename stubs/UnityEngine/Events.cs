// Stand-in for the Unity engine (UnityEngine.Events): UnityAction delegates and UnityEvent listener lists. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners are serialized state here (as if wired in the inspector): Instantiate copies them, and a
    /// listener whose target object is inside the copied hierarchy is re-bound to the copy.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_calls.Add(call);
        public void Invoke() { foreach (var a in m_calls.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void Invoke(T0 arg0) { foreach (var a in m_calls.ToArray()) a(arg0); }
    }
}
