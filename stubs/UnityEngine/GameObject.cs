// Stand-in for the Unity engine (UnityEngine): the GameObject (component container, activation, tags, lookups). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal Transform m_transform;
        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal bool m_activeSelf = true, m_prefab, m_persistent, m_fromBuilder;
        string m_tag = "Untagged";

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rectTransform)
        {
            m_name = name ?? "";
            m_transform = rectTransform ? new RectTransform() : new Transform();
            m_transform.m_go = this;
            m_components.Add(m_transform);
            EngineHost.RegisterObject(this);
        }

        public Transform transform => m_transform;
        /// <summary>
        /// Any string is stored, null becomes "Untagged", and there is no check that the tag is
        /// defined, whereas Unity throws a UnityException when a tag that is not defined is
        /// assigned.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value ?? "Untagged"; }
        /// <summary>
        /// Any integer is kept here, while Unity accepts only layers 0 to 31 and logs an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string t) => m_tag == t;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy
        {
            get { for (var t = m_transform; t != null; t = t.m_parent) if (!t.m_go.m_activeSelf) return false; return true; }
        }
        /// <summary>Stand-in only: true marks this object (and everything under it) as an asset outside the scene.
        /// Reading gives true also when an ancestor is an asset.</summary>
        public bool isPrefab
        {
            get => IsAsset;
            set { if (m_prefab == value) return; m_prefab = value; EngineHost.HierarchyChanged(this); }
        }
        internal bool IsAsset
        {
            get { for (var t = m_transform; t != null; t = t.m_parent) if (t.m_go.m_prefab) return true; return false; }
        }
        /// <summary>Part of the running scene: not destroyed, active in hierarchy and not an asset.</summary>
        internal bool IsLive => !m_destroyed && activeInHierarchy && !IsAsset;

        public void SetActive(bool value)
        {
            // A destroyed object is silently ignored here, whereas Unity throws a
            // MissingReferenceException when SetActive is called on a destroyed GameObject.
            if (m_activeSelf == value || m_destroyed) return;
            m_activeSelf = value;
            EngineHost.HierarchyChanged(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (m_destroyed || type == null) return null;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_transform is RectTransform)) return ReplaceTransformWithRect();
                if (type.IsInstanceOfType(m_transform)) return m_transform;
                Debug.LogError("Can't add component '" + type.Name + "' to " + name + ": it already has a Transform.");
                return null;
            }
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + type.Name + "' is abstract or not a Component.");
                return null;
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(type) != null)
            {
                Debug.LogError("Can't add '" + type.Name + "' to " + name + " because one is already added and multiple are not allowed.");
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            var c = AddComponentRaw(type);
            if (c is MonoBehaviour mb) EngineHost.Refresh(mb);
            return c;
        }

        /// <summary>Creates and attaches a component without running any lifecycle message.</summary>
        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            m_components.Add(c);
            EngineHost.RegisterComponent(c);
            return c;
        }

        RectTransform ReplaceTransformWithRect()
        {
            var old = m_transform;
            var rt = new RectTransform { m_go = this };
            rt.m_localPosition = old.m_localPosition; rt.m_localEuler = old.m_localEuler; rt.m_localScale = old.m_localScale;
            rt.m_parent = old.m_parent;
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
            rt.m_children.AddRange(old.m_children);
            foreach (var ch in rt.m_children) ch.m_parent = rt;
            old.m_children.Clear();
            m_components[m_components.IndexOf(old)] = rt;
            m_transform = rt;
            old.m_destroyed = true;
            return rt;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (var c in m_components) if (c is T t) return t;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            var res = new List<T>();
            foreach (var c in m_components) if (c is T t) res.Add(t);
            return res.ToArray();
        }

        /// <summary>This object and its descendants, depth first; inactive branches skipped unless includeInactive.</summary>
        internal List<GameObject> Preorder(bool includeInactive)
        {
            var res = new List<GameObject>();
            if (includeInactive || activeInHierarchy) Walk(this, includeInactive, res);
            return res;
        }
        static void Walk(GameObject g, bool inc, List<GameObject> res)
        {
            res.Add(g);
            foreach (var ch in g.m_transform.m_children.ToArray())
                if (inc || ch.m_go.m_activeSelf) Walk(ch.m_go, inc, res);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var g in Preorder(includeInactive)) { var c = g.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var res = new List<T>();
            foreach (var g in Preorder(includeInactive)) res.AddRange(g.GetComponents<T>());
            return res.ToArray();
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = m_transform; t != null; t = t.m_parent)
            {
                if (!includeInactive && !t.m_go.activeInHierarchy) continue;
                var c = t.m_go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }
}
