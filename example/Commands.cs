// The start's commands: load, click, press, wait and get, as the engine and its event system
// would pass them on to the game.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace FarmStart
{
    /// <summary>
    /// Turns one text line at a time into an action on the running game, such as loading a scene,
    /// tapping the screen, calling a component method or reading a member, and writes any result or
    /// error to the given writer.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Used only by TryMember, so get can read non-public and static members, while Press looks
        /// only at public methods.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Every line that Run, Press and Get print goes to this writer.
        /// </summary>
        private readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Splitting drops empty entries, so "click  10   20" still gives three words, and blank
        /// lines or lines starting with "#" do nothing. Any exception is caught and printed,
        /// whether a missing word (IndexOutOfRangeException), a bad number or a throw inside the
        /// game. The caller's read loop therefore goes on with the next line.
        /// </summary>
        public void Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                return;
            try
            {
                switch (words[0])
                {
                    case "load":
                        SceneManager.LoadScene(words[1]);
                        break;
                    case "click":
                        Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                        break;
                    case "press":
                        // Every word after the method name becomes an argument: "press Shop
                        // ConfirmBuy" passes none, while "press Shop/Row0 AddToTransporter 5"
                        // passes {"5"}.
                        Press(words[1], words[2], words.Skip(3).ToArray());
                        break;
                    case "wait":
                        // The number is read with the invariant culture, so "wait 0.5" gives 0.5
                        // on any machine locale. It is handed to EngineHost.Run before the next
                        // line is read.
                        EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "get":
                        Get(words[1], words[2]);
                        break;
                    default:
                        output.WriteLine("unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                // A method called through MethodInfo.Invoke throws its error wrapped in a
                // TargetInvocationException. Printing the inner exception shows the game's own
                // error, and only that one level is unwrapped.
                output.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }

        /// <summary>
        /// One tap: the button is down for one frame and up the next.
        /// </summary>
        public static void Click(float x, float y)
        {
            // The button goes down and up in two separate frames, so code that reads the mouse
            // each frame sees the press held for one whole frame before the release.
            Vector3 position = new Vector3(x, y, 0);
            Input.SetMouse(position, true);
            EngineHost.Frame();
            Input.SetMouse(position, false);
            EngineHost.Frame();
        }

        /// <summary>
        /// Press, Get and component arguments in Parse all resolve paths here. A missing object
        /// becomes an ArgumentException, which Run prints as an "error:" line.
        /// </summary>
        private static GameObject Find(string path)
        {
            GameObject go = EngineHost.FindPath(path);
            if (go == null)
                throw new ArgumentException("no object at " + path);
            return go;
        }

        /// <summary>
        /// Calls a public method of a component of the object, as a button or the event system
        /// would, with the words parsed to the parameter types; then one frame runs.
        /// </summary>
        public void Press(string path, string method, string[] args)
        {
            // Components are tried in the order GetComponents gives them, and the first one with a
            // matching public method is the only one called. With two words, M(int a, int b = 0,
            // int c = 0) matches, because one required parameter is at most two and three
            // parameters are at least two. M(int a) and M(int a, int b, int c) do not match. Among
            // overloads, the first match in reflection order is taken.
            GameObject go = Find(path);
            foreach (Component component in go.GetComponents<Component>())
            {
                MethodInfo info = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length);
                if (info == null)
                    continue;
                ParameterInfo[] parameters = info.GetParameters();
                // Each given word is parsed to its parameter's type, and parameters past the last
                // word take their declared default values.
                object[] values = parameters.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
                object result = info.Invoke(info.IsStatic ? null : component, values);
                // Only a non-void result is printed through Format, so void methods print nothing.
                if (info.ReturnType != typeof(void))
                    output.WriteLine(Format(result));
                // One engine frame runs only after a successful call; when no method matches, no
                // frame runs.
                EngineHost.Frame();
                return;
            }
            throw new ArgumentException("no method " + method + " on " + path);
        }

        /// <summary>
        /// Enums are parsed by name, List&lt;string&gt; from comma-separated words, JSONObject from
        /// its text, and components by the path of their object. Vectors and pointer events come
        /// from comma-separated numbers. Every other type goes through Convert.ChangeType with the
        /// invariant culture, for example "3" to int or "true" to bool.
        /// </summary>
        private static object Parse(string word, Type type)
        {
            if (type.IsEnum)
                return Enum.Parse(type, word);
            if (type == typeof(System.Collections.Generic.List<string>))
                return word.Split(',').ToList();
            if (type == typeof(JSONObject))
                return new JSONObject(word);
            // GetComponent gives null when the object has no component of that type, and the null
            // is passed on to the method.
            if (typeof(Component).IsAssignableFrom(type))
                return Find(word).GetComponent(type);
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(PointerEventData))
            {
                // A world point "x,y,z", or a screen point "x,y"; pointer events carry it as their position.
                float[] v = word.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                // A Vector3 needs three numbers, and "1,2" throws on v[2]. For two-number types,
                // any extra numbers are ignored.
                if (type == typeof(Vector3))
                    return new Vector3(v[0], v[1], v[2]);
                Vector2 point = new Vector2(v[0], v[1]);
                // The pointer event gets only its position set and is built against the current
                // event system.
                return type == typeof(Vector2) ? point : new PointerEventData(EventSystem.current) { position = point };
            }
            return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prints a field, property or parameterless method of the first component that has it,
        /// following dots; a list or dictionary one entry a line.
        /// </summary>
        public void Get(string path, string members)
        {
            GameObject go = Find(path);
            string[] names = members.Split('.');
            object value = null;
            bool found = false;
            // The GameObject is searched before its components, so a GameObject member such as
            // name is found before a component field with the same name. Only the first name is
            // searched across these holders.
            foreach (object holder in go.GetComponents<Component>().Cast<object>().Prepend(go))
            {
                if (TryMember(holder, names[0], out value))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
                throw new ArgumentException("no member " + names[0] + " on " + path);
            // Each later name is read from the previous value. For "get Mapper gameManager.level",
            // gameManager is read from the first holder that has it, then level from that object.
            // A null value in the middle stops with "no member", because TryMember refuses a null
            // holder.
            foreach (string name in names.Skip(1))
            {
                if (!TryMember(value, name, out value))
                    throw new ArgumentException("no member " + name);
            }
            // A string is an IEnumerable of chars, so it is excluded and printed whole. A
            // dictionary yields KeyValuePairs, which Format prints as "key: value".
            if (value is IEnumerable list && !(value is string))
            {
                foreach (object entry in list)
                    output.WriteLine(Format(entry));
            }
            else
            {
                output.WriteLine(Format(value));
            }
        }

        /// <summary>
        /// Walks from the runtime type up through its base types, looking only at members declared
        /// on each level, so private members of base classes are reached too. On one level a field
        /// wins over a property, and a property wins over a parameterless method; indexers are
        /// skipped. Returns false for a null holder or when no level declares the name.
        /// </summary>
        private static bool TryMember(object holder, string name, out object value)
        {
            value = null;
            if (holder == null)
                return false;
            for (Type type = holder.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                PropertyInfo property = type.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                MethodInfo method = type.GetMethod(name, Members | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (field != null)
                    value = field.GetValue(field.IsStatic ? null : holder);
                else if (property != null && property.GetIndexParameters().Length == 0)
                    value = property.GetValue(holder);
                else if (method != null)
                    value = method.Invoke(method.IsStatic ? null : holder, null);
                else
                    continue;
                // The first level that declares the name returns, so a member on a derived type
                // hides a base member with the same name.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Engine objects print their name, game data its public fields and properties.
        /// </summary>
        public static string Format(object value)
        {
            if (value == null)
                return "null";
            Type type = value.GetType();
            // A destroyed engine object still exists as a C# object but converts to false, so it
            // prints "null" and not its old name.
            if (value is UnityEngine.Object unityObject)
                return unityObject ? unityObject.name : "null";
            // Key and value are each formatted in turn, so an entry of a map from strings to lists
            // prints as "key: [a, b]".
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.KeyValuePair<,>))
                return Format(type.GetProperty("Key").GetValue(value)) + ": " + Format(type.GetProperty("Value").GetValue(value));
            // Formattable values such as numbers and enums are printed with the invariant culture,
            // so 1.5f prints "1.5" on any locale. This check comes before the ToString test.
            if (value is IFormattable formattable)
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            // Strings, primitives and any type whose ToString is declared anywhere other than
            // object print through their own ToString. Classes that keep object's ToString fall
            // through to the later checks.
            if (value is string || type.IsPrimitive || type.GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(object))
                return value.ToString();
            // A collection that does not override ToString prints its entries in brackets, each
            // through Format, e.g. "[1, 2, 3]".
            if (value is IEnumerable list)
                return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
            // Any other object prints as TypeName{a=..., b=...} from its public instance fields
            // and then its non-indexed properties. Each member value goes through Short, so
            // nesting stops after one level.
            var parts = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Short(f.GetValue(value)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Short(p.GetValue(value))));
            return type.Name + "{" + string.Join(", ", parts) + "}";
        }

        private static string Short(object value)
        {
            if (value is IEnumerable list && !(value is string))
                return "[" + string.Join(", ", list.Cast<object>().Select(Short)) + "]";
            // Values that print briefly (engine objects, null, strings, primitives, enums,
            // formattable values) go through Format. Anything else shows only its type name, which
            // keeps member listings from recursing into nested objects.
            return value is UnityEngine.Object || value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is IFormattable ? Format(value) : value.GetType().Name;
        }
    }
}
