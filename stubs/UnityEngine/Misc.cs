// Stand-in for the Unity engine (UnityEngine): Debug, Application, Screen, UnityException, inspector attributes, enums, Analytics. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public static class Debug
    {
        /// <summary>Stand-in only: raised with every line written by Log/LogWarning/LogError (prefix included).</summary>
        public static event Action<string> logged;

        static void Write(string prefix, object message)
        {
            string line = prefix + (message == null ? "Null" : message.ToString());
            Console.Out.WriteLine(line);
            logged?.Invoke(line);
        }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("WARNING: ", message);
        public static void LogError(object message) => Write("ERROR: ", message);
        public static void LogException(Exception exception) => Write("ERROR: ", exception);
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        /// <summary>Stand-in only: every URL passed to OpenURL, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        /// <summary>Stand-in only: set by Quit().</summary>
        public static bool quitRequested;

        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
        public static string absoluteURL { get; set; } = "";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;

        internal static void ResetState()
        {
            internetReachability = NetworkReachability.NotReachable;
            absoluteURL = "";
            openedURLs.Clear();
            quitRequested = false;
        }
    }

    // ---- inspector / component attributes (no effect except RequireComponent and DisallowMultipleComponent) ----
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }

    /// <summary>AddComponent adds the required components first when they are missing.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent { }
}
