// Stand-in for the Unity engine (UnityEngine): Debug, Application, Screen, UnityException, inspector attributes, enums, Analytics. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }

    public static class Debug
    {
        /// <summary>Stand-in only: raised with every line written by Log/LogWarning/LogError (prefix included).</summary>
        public static event Action<string> logged;
        public static bool isDebugBuild => true;

        static void Write(string prefix, object message)
        {
            string line = prefix + (message == null ? "Null" : message.ToString());
            Console.Out.WriteLine(line);
            logged?.Invoke(line);
        }
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("WARNING: ", message);
        public static void LogWarning(object message, Object context) => Write("WARNING: ", message);
        public static void LogError(object message) => Write("ERROR: ", message);
        public static void LogError(object message, Object context) => Write("ERROR: ", message);
        public static void LogException(Exception exception) => Write("ERROR: ", exception);
        public static void LogException(Exception exception, Object context) => Write("ERROR: ", exception);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write("ERROR: ", string.Format(format, args));
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

    public static class Application
    {
        /// <summary>Stand-in only: every URL passed to OpenURL, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        /// <summary>Stand-in only: set by Quit().</summary>
        public static bool quitRequested;

        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
        public static string absoluteURL { get; set; } = "";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath => Directory.GetCurrentDirectory();
        public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }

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
    public abstract class PropertyAttribute : Attribute { public int order { get; set; } }
    [AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.All)] public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8f; } public SpaceAttribute(float height) { this.height = height; } }
    [AttributeUsage(AttributeTargets.All)] public sealed class TextAreaAttribute : PropertyAttribute { public readonly int minLines, maxLines; public TextAreaAttribute() { minLines = 3; maxLines = 3; } public TextAreaAttribute(int minLines, int maxLines) { this.minLines = minLines; this.maxLines = maxLines; } }
    [AttributeUsage(AttributeTargets.All)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }

    /// <summary>AddComponent adds the required components first when they are missing.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
}

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent { }
}
