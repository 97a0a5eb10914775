// Stand-in for the Unity engine (UnityEngine): 2D colliders and point overlap queries (axis-aligned boxes only). Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        /// <summary>World box: centre = TransformPoint(offset), size scaled by |lossyScale|; rotation ignored.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0f));
            }
        }
    }

    public static class Physics2D
    {
        /// <summary>Enabled BoxCollider2Ds on active scene objects whose box contains p (edges inclusive),
        /// nearest z first, then the most recently created object first.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            var hits = new List<(Collider2D col, float z, int id)>();
            foreach (var go in EngineHost.SnapshotObjects())
            {
                if (!go.IsLive) continue;
                foreach (var c in go.m_components)
                {
                    if (!(c is BoxCollider2D box) || !box.enabled) continue;
                    Bounds b = box.bounds;
                    Vector3 lo = b.min, hi = b.max;
                    if (point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y)
                        hits.Add((box, go.transform.position.z, go.GetInstanceID()));
                }
            }
            return hits.OrderBy(h => h.z).ThenByDescending(h => h.id).Select(h => h.col).ToArray();
        }
    }
}
