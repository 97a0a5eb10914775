// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are host-registered builder callbacks. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_name;
        internal Scene(string name) { m_name = name; }
        public string name => m_name ?? "";
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        internal static Scene s_active = new Scene("");
        static string s_pending;
        static bool s_loading;

        /// <summary>Stand-in only: registers a scene; the builder creates its objects (run in loading mode).</summary>
        public static void RegisterScene(string name, Action builder)
        {
            s_builders[name] = builder;
        }
        public static Scene GetActiveScene() => s_active;

        /// <summary>During a frame the load happens at the end of that frame; from the host it happens at once.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!s_builders.ContainsKey(sceneName ?? ""))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            s_pending = sceneName;
            if (!EngineHost.InFrame && !s_loading) RunPending();
        }

        internal static void RunPending()
        {
            if (s_loading) return;
            s_loading = true;
            try
            {
                while (s_pending != null)
                {
                    string name = s_pending;
                    s_pending = null;
                    EngineHost.LoadScene(name, s_builders[name]);
                }
            }
            finally { s_loading = false; }
        }

        internal static void ResetState(bool clearScenes)
        {
            s_pending = null;
            s_loading = false;
            s_active = new Scene("");
            if (clearScenes) s_builders.Clear();
        }
    }
}
