// Stand-in for the Unity engine (UnityEngine): Component and Behaviour (the parts attached to a GameObject). Not Unity's code.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_go;

        public GameObject gameObject => m_go;
        public Transform transform => m_go?.m_transform;
        public override string name { get => m_go != null ? m_go.name : m_name; set { if (m_go != null) m_go.name = value; else m_name = value ?? ""; } }

        public T GetComponent<T>() => m_go.GetComponent<T>();
        public T[] GetComponents<T>() => m_go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        /// <summary>For MonoBehaviours on an active object, switching this calls OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) EngineHost.Refresh(mb);
            }
        }
        public bool isActiveAndEnabled => m_enabled && m_go != null && !m_destroyed && m_go.activeInHierarchy;
    }
}
