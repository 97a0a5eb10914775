// Stand-in for the Unity engine (UnityEngine): Instantiate's deep copy of a GameObject hierarchy with reference remapping. Not Unity's code.
#pragma warning disable SYSLIB0050 // reading [Serializable]/[NonSerialized] flags, no formatter use
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly standIn = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (Object.IsNull(parent)) parent = null;
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // An Object that is neither a GameObject nor a Component gets a shallow copy of
                // its fields, so reference fields share their targets with the original, while
                // Unity copies such objects through serialization.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", Flags).Invoke(original, null);
                copy.m_id = Object.NextId();
                copy.m_name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(src, map, pairs);
            root.m_name = src.name + "(Clone)";
            foreach (var (s, d) in pairs)
                foreach (var f in FieldsOf(s.GetType())) f.SetValue(d, CopyValue(f.GetValue(s), map));

            Transform rt = root.m_transform, st = src.m_transform;
            if (parent != null)
            {
                rt.m_parent = parent;
                parent.m_children.Add(rt);
                if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
                else if (worldStays) { rt.position = st.position; rt.eulerAngles = st.eulerAngles; }
            }
            else if (pos.HasValue) { rt.m_localPosition = pos.Value; rt.rotation = rot.Value; }
            else { rt.m_localPosition = st.position; rt.m_localEuler = st.eulerAngles; }

            EngineHost.HierarchyChanged(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var st = src.m_transform;
            var g = new GameObject(src.m_name, st is RectTransform) { m_activeSelf = src.m_activeSelf, tag = src.tag, layer = src.layer };
            var t = g.m_transform;
            t.m_localPosition = st.m_localPosition; t.m_localEuler = st.m_localEuler; t.m_localScale = st.m_localScale;
            if (st is RectTransform srt) ((RectTransform)t).CopyRectFrom(srt);
            map[src] = g;
            map[st] = t;
            foreach (var c in src.m_components)
            {
                if (c is Transform) continue;
                var d = g.AddComponentRaw(c.GetType());
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var ch in st.m_children)
            {
                var cg = CloneTree(ch.m_go, map, pairs);
                cg.m_transform.m_parent = t;
                t.m_children.Add(cg.m_transform);
            }
            return g;
        }

        /// <summary>Instance fields of the component's class chain below Component; the stand-in's own [NonSerialized]
        /// bookkeeping fields are left out.</summary>
        static FieldInfo[] FieldsOf(Type type)
        {
            if (fieldCache.TryGetValue(type, out var res)) return res;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                    if (!((f.Attributes & FieldAttributes.NotSerialized) != 0 && f.DeclaringType.Assembly == standIn) && !f.IsLiteral) list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool IsSystem(Assembly a)
        {
            if (a == typeof(object).Assembly) return true;
            string n = a.GetName().Name ?? "";
            return n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard" || n.StartsWith("Newtonsoft");
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            if (v is Object || v is string) return v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsPointer) return v;
            // Delegates are kept and re-bound to the copy, while Unity does not serialize
            // delegates, so listeners added at runtime are not carried over there.
            if (v is Delegate del) return RemapDelegate(del, map);
            if (v is Array arr)
            {
                if (arr.Rank != 1) return arr.Clone();
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = na;
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && !t.IsValueType)
            {
                var def = t.GetGenericTypeDefinition();
                if (def == typeof(List<>))
                {
                    var nl = (IList)Activator.CreateInstance(t);
                    map[v] = nl;
                    foreach (var x in (IList)v) nl.Add(CopyValue(x, map));
                    return nl;
                }
                // Dictionaries are deep-copied here, though Unity does not serialize Dictionary
                // fields.
                if (def == typeof(Dictionary<,>))
                {
                    IDictionary nd;
                    try { nd = (IDictionary)Activator.CreateInstance(t, t.GetProperty("Comparer").GetValue(v)); }
                    catch (Exception) { nd = (IDictionary)Activator.CreateInstance(t); }
                    map[v] = nd;
                    foreach (DictionaryEntry e in (IDictionary)v) nd[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                    return nd;
                }
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && !IsSystem(t.Assembly))
            {
                object o;
                if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    try { o = Activator.CreateInstance(t, true); } catch (Exception) { o = RuntimeHelpers.GetUninitializedObject(t); }
                }
                else o = RuntimeHelpers.GetUninitializedObject(t);
                // Recording the copy in the map keeps shared references and cycles between plain
                // serializable objects, while Unity serializes such objects inline by value unless
                // they are marked SerializeReference, so two fields pointing to one object get two
                // separate copies there.
                if (!t.IsValueType) map[v] = o;
                for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(Flags))
                        if (!f.IsLiteral && !((f.Attributes & FieldAttributes.NotSerialized) != 0 && f.DeclaringType.Assembly == standIn)) f.SetValue(o, CopyValue(f.GetValue(v), map));
                return o;
            }
            return v;
        }

        /// <summary>Delegates bound to an object inside the copied hierarchy are re-bound to its copy.</summary>
        static object RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            var list = d.GetInvocationList();
            bool changed = false;
            for (int i = 0; i < list.Length; i++)
            {
                var x = list[i];
                if (x.Target != null && map.TryGetValue(x.Target, out var nt))
                {
                    try { list[i] = Delegate.CreateDelegate(x.GetType(), nt, x.Method); changed = true; } catch (Exception) { }
                }
            }
            return changed ? Delegate.Combine(list) : d;
        }
    }
}
