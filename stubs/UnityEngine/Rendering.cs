// Stand-in for the Unity engine (UnityEngine): Renderer, SpriteRenderer, sorting layers and the Camera. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class SortingLayer
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int> { { "Default", 0 } };
        static readonly Dictionary<int, string> s_names = new Dictionary<int, string> { { 0, "Default" } };
        /// <summary>Stable id per name ("Default" = 0); unknown names get the next free id.</summary>
        public static int NameToID(string name)
        {
            name = name ?? "Default";
            if (!s_ids.TryGetValue(name, out int id)) { id = s_ids.Count; s_ids[name] = id; s_names[id] = name; }
            return id;
        }
        public static string IDToName(int id) => s_names.TryGetValue(id, out var n) ? n : "";
    }

    public class Renderer : Component
    {
        int m_layerId;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(m_layerId); set => m_layerId = SortingLayer.NameToID(value); }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class Camera : Behaviour
    {
        internal static Camera s_main;

        /// <summary>The enabled Camera on an active scene object tagged "MainCamera" (first found, then cached).</summary>
        public static Camera main
        {
            get
            {
                if (Valid(s_main)) return s_main;
                s_main = null;
                foreach (var go in EngineHost.SnapshotObjects())
                {
                    if (!go.IsLive || go.tag != "MainCamera") continue;
                    var cam = go.GetComponent<Camera>();
                    if (Valid(cam)) return s_main = cam;
                }
                return null;
            }
        }
        static bool Valid(Camera c) => !IsNull(c) && c.enabled && c.gameObject.IsLive && c.gameObject.tag == "MainCamera";

        /// <summary>Screen coordinates are world coordinates in the stand-in.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
