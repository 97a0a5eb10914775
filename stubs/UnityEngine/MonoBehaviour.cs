// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (coroutines). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken, m_on, m_started;
        [NonSerialized] internal List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindMethod(GetType(), methodName, value != null ? 1 : 0)
                           ?? Messages.FindMethod(GetType(), methodName, value != null ? 0 : 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            IEnumerator routine;
            try { routine = (IEnumerator)m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            return Coroutines.Start(this, routine, methodName);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in m_coroutines.ToArray()) if (c.method == methodName) Coroutines.Stop(c);
        }
        public void StopAllCoroutines() => Coroutines.StopAll(this);

        public static void print(object message) => Debug.Log(message);
    }
}
