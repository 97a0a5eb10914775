// Stand-in for the Unity engine (UnityEngine): reflection lookup and calling of message methods (Awake, Update, SendMessage...). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Instance method of that name and parameter count on the type or its nearest base class, any visibility.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (cache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount) { found = m; break; }
            cache[key] = found;
            return found;
        }

        /// <summary>Calls a parameterless message (lifecycle) if the type has it; exceptions are logged.</summary>
        internal static object Call(object target, string name)
        {
            var m = FindMethod(target.GetType(), name, 0);
            return m == null ? null : Invoke(target, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>SendMessage semantics: the method with one parameter gets the value, a parameterless one is called
        /// without it. Returns false when the target has no such method.</summary>
        internal static bool Send(object target, string name, object value) => SendWith(target, name, _ => value, value != null);

        internal static bool SendWith(object target, string name, Func<Type, object> argFor, bool preferArg)
        {
            var t = target.GetType();
            var m = preferArg ? (FindMethod(t, name, 1) ?? FindMethod(t, name, 0)) : (FindMethod(t, name, 0) ?? FindMethod(t, name, 1));
            if (m == null) return false;
            object[] args = null;
            var ps = m.GetParameters();
            if (ps.Length == 1) args = new[] { Coerce(argFor(ps[0].ParameterType), ps[0].ParameterType) };
            Invoke(target, m, args);
            return true;
        }

        static object Coerce(object v, Type pt)
        {
            if (v == null) return pt.IsValueType ? Activator.CreateInstance(pt) : null;
            if (pt.IsInstanceOfType(v)) return v;
            try { if (pt.IsEnum) return Enum.ToObject(pt, v); if (v is IConvertible) return Convert.ChangeType(v, pt); } catch (Exception) { }
            return pt.IsValueType ? Activator.CreateInstance(pt) : null;
        }
    }
}
