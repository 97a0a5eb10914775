// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform (2D hierarchy maths, z kept). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>2D affine map (a b / c d + t) plus an independent z scale/offset. Computed in double.</summary>
    internal struct Affine
    {
        public double a, b, c, d, tx, ty, sz, tz;
        public static Affine Local(Vector3 p, float angleDeg, Vector3 s)
        {
            SinCos(angleDeg, out double sn, out double cs);
            return new Affine { a = cs * s.x, b = -sn * s.y, c = sn * s.x, d = cs * s.y, tx = p.x, ty = p.y, sz = s.z, tz = p.z };
        }
        public Affine Then(Affine l) => new Affine
        {
            a = a * l.a + b * l.c, b = a * l.b + b * l.d, c = c * l.a + d * l.c, d = c * l.b + d * l.d,
            tx = a * l.tx + b * l.ty + tx, ty = c * l.tx + d * l.ty + ty, sz = sz * l.sz, tz = sz * l.tz + tz
        };
        public Vector3 Apply(Vector3 p) => new Vector3((float)(a * p.x + b * p.y + tx), (float)(c * p.x + d * p.y + ty), (float)(sz * p.z + tz));
        public Vector3 InverseApply(Vector3 p)
        {
            double x = p.x - tx, y = p.y - ty, z = p.z - tz, det = a * d - b * c;
            if (Math.Abs(det) > 1e-12) { double nx = (d * x - b * y) / det, ny = (-c * x + a * y) / det; x = nx; y = ny; }
            if (Math.Abs(sz) > 1e-12) z /= sz;
            return new Vector3((float)x, (float)y, (float)z);
        }
        /// <summary>Exact values for multiples of 90 degrees so axis-aligned hierarchies stay exact.</summary>
        public static void SinCos(float deg, out double sn, out double cs)
        {
            double n = deg % 360.0; if (n < 0) n += 360.0;
            if (n == 0) { sn = 0; cs = 1; } else if (n == 90) { sn = 1; cs = 0; } else if (n == 180) { sn = 0; cs = -1; } else if (n == 270) { sn = -1; cs = 0; }
            else { double r = n * Math.PI / 180.0; sn = Math.Sin(r); cs = Math.Cos(r); }
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();
        [NonSerialized] internal Vector3 m_localPosition;
        [NonSerialized] internal Vector3 m_localEuler;
        [NonSerialized] internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        /// <summary>
        /// Only the z angle enters the matrix in this stub, so x and y rotations move no points,
        /// unlike Unity's full 3D rotation.
        /// </summary>
        internal Affine LocalMatrix => Affine.Local(m_localPosition, m_localEuler.z, m_localScale);
        internal Affine WorldMatrix => m_parent == null ? LocalMatrix : m_parent.WorldMatrix.Then(LocalMatrix);
        static Vector3 Norm(Vector3 e) => new Vector3(Mathf.NormalizeAngle(e.x), Mathf.NormalizeAngle(e.y), Mathf.NormalizeAngle(e.z));

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.WorldMatrix.Apply(m_localPosition);
            set => m_localPosition = m_parent == null ? value : m_parent.WorldMatrix.InverseApply(value);
        }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
        public Vector3 localEulerAngles { get => m_localEuler; set => m_localEuler = Norm(value); }
        public Vector3 eulerAngles
        {
            // Adds the parent angles component by component, which agrees with Unity only for
            // rotations about z alone. Unity composes rotations as quaternions.
            get => m_parent == null ? m_localEuler : Norm(m_parent.eulerAngles + m_localEuler);
            set => m_localEuler = m_parent == null ? Norm(value) : Norm(value - m_parent.eulerAngles);
        }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localEulerAngles = m_localEuler + new Vector3(xAngle, yAngle, zAngle);

        public Vector3 TransformPoint(Vector3 p) => WorldMatrix.Apply(p);
        public Vector3 InverseTransformPoint(Vector3 p) => WorldMatrix.InverseApply(p);

        // ---- hierarchy ----
        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (IsNull(p)) p = null;
            if (p == m_parent || m_destroyed) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot set the parent of '" + name + "' to one of its own children."); return; }
            Vector3 wp = position, we = eulerAngles, ws = lossyScale;
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
            if (worldPositionStays)
            {
                position = wp; eulerAngles = we;
                if (p != null)
                {
                    Vector3 ps = p.lossyScale;
                    m_localScale = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
                }
                else m_localScale = ws;
            }
            EngineHost.HierarchyChanged(m_go);
        }
        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount => m_children.Count;
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count) throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }
        public bool IsChildOf(Transform p)
        {
            if (IsNull(p)) return false;
            for (var t = this; t != null; t = t.m_parent) if (ReferenceEquals(t, p)) return true;
            return false;
        }
        /// <summary>Finds a direct child by name, or follows a path "a/b"; inactive children included.</summary>
        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform cur = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var ch in cur.m_children) if (ch.name == part) { next = ch; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }
        public Transform FindChild(string n) => Find(n);
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Built from sizeDelta alone, ignoring the anchors. In Unity, spread anchors add the
        /// parent's size to the rect.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        internal void CopyRectFrom(RectTransform o) { pivot = o.pivot; sizeDelta = o.sizeDelta; anchorMin = o.anchorMin; anchorMax = o.anchorMax; }
    }
}
