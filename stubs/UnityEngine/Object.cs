// Stand-in for the Unity engine (UnityEngine): the Object base class (null semantics, Destroy, Instantiate, Find). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        /// <summary>
        /// Ids here count up from 1 in creation order and are always positive, while Unity's
        /// instance ids follow no such order and objects created at runtime get negative ones.
        /// </summary>
        [NonSerialized] internal int m_id = ++s_nextId;
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] internal string m_name = "";

        public virtual string name { get => m_name; set => m_name = value ?? ""; }
        public int GetInstanceID() => m_id;
        internal static int NextId() => ++s_nextId;

        /// <summary>True when the reference is null or the object was destroyed (Unity's "fake null").</summary>
        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        public override int GetHashCode() => m_id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // ---- destruction ----
        public static void Destroy(Object obj, float t = 0f) { if (!ReferenceEquals(obj, null)) EngineHost.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!ReferenceEquals(obj, null)) EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            go.transform.root.gameObject.m_persistent = true;
        }

        // ---- instantiation ----
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Instantiate(original, null, false, position, rotation);

        // ---- finding (only active, non-destroyed scene objects; assets are never returned) ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in Find(type, true)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var res = new List<T>();
            foreach (var o in Find(typeof(T), false)) res.Add((T)o);
            return res.ToArray();
        }

        static IEnumerable<Object> Find(Type type, bool first)
        {
            foreach (var go in EngineHost.SnapshotObjects())
            {
                if (!go.IsLive) continue;
                if (type.IsInstanceOfType(go)) { yield return go; if (first) yield break; }
                foreach (var c in go.m_components.ToArray())
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) { yield return c; if (first) yield break; }
            }
        }
    }
}
