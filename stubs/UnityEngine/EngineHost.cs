// Stand-in for the Unity engine (UnityEngine): EngineHost, the stand-in-only frame loop, object registry and lifecycle driver. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Stand-in only. Drives the simulated engine: frames, loading mode, lifecycle messages, destruction.</summary>
    public static class EngineHost
    {
        public static float FrameRate = 30f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Animator> animators = new List<Animator>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly HashSet<Object> dying = new HashSet<Object>();
        static int loadDepth;
        static bool inFrame;
        internal static bool inBuilder;

        /// <summary>True while Frame() is running.</summary>
        public static bool InFrame => inFrame;

        // ---------------- registry ----------------
        internal static void RegisterObject(GameObject go) { objects.Add(go); if (inBuilder) go.m_fromBuilder = true; }
        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            else if (c is Animator a) animators.Add(a);
        }
        /// <summary>Every registered GameObject in creation order (callers filter destroyed / assets).</summary>
        internal static IEnumerable<GameObject> SnapshotObjects()
        {
            for (int i = 0; i < objects.Count; i++) if (!objects[i].m_destroyed) yield return objects[i];
        }

        /// <summary>Finds a scene object (active or inactive, not an asset) by "Root/Child/Grandchild" names.</summary>
        public static GameObject FindPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            string rest = string.Join("/", parts, 1, parts.Length - 1);
            foreach (var go in SnapshotObjects())
            {
                if (go.m_transform.m_parent != null || go.m_prefab || go.name != parts[0]) continue;
                var t = rest.Length == 0 ? go.m_transform : go.m_transform.Find(rest);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // ---------------- loading mode ----------------
        public static void BeginLoad() => loadDepth++;
        public static void EndLoad()
        {
            if (loadDepth == 0 || --loadDepth > 0) return;
            foreach (var mb in behaviours.ToArray()) Refresh(mb);
        }

        // ---------------- lifecycle ----------------
        /// <summary>Brings one MonoBehaviour's Awake/OnEnable/OnDisable state in line with its object.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            var go = mb.m_go;
            if (mb.m_destroyed || go == null || go.m_destroyed) return;
            bool active = go.activeInHierarchy && !go.IsAsset;
            if (mb.m_on && !(active && mb.enabled)) { mb.m_on = false; Messages.Call(mb, "OnDisable"); }
            if (!active) { Coroutines.StopAll(mb); return; }
            if (loadDepth > 0) return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (!mb.m_on && mb.enabled && !mb.m_destroyed && go.activeInHierarchy && !go.IsAsset)
            {
                mb.m_on = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        /// <summary>Called after SetActive / SetParent / isPrefab changes: refreshes every MonoBehaviour below go.</summary>
        internal static void HierarchyChanged(GameObject go)
        {
            foreach (var g in go.Preorder(true))
                foreach (var c in g.m_components.ToArray())
                    if (c is MonoBehaviour mb) Refresh(mb);
        }

        static void RunStarts()
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.m_started || !mb.m_on || mb.m_destroyed) continue;
                mb.m_started = true;
                var r = Messages.Call(mb, "Start");
                if (r is IEnumerator e && mb.m_go.IsLive) Coroutines.Start(mb, e, null);
            }
        }

        static void RunUpdates(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.m_on && mb.m_started && !mb.m_destroyed) Messages.Call(mb, message);
        }

        // ---------------- destruction ----------------
        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.s_time + Math.Max(0f, t)));

        internal static void DestroyNow(Object o)
        {
            if (o.m_destroyed || dying.Contains(o)) return;
            if (o is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + o.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            dying.Add(o);
            try
            {
                if (o is GameObject g) DestroyGameObject(g);
                else if (o is Component c) DestroyComponent(c);
                else o.m_destroyed = true;
            }
            finally { dying.Remove(o); }
        }

        static void DestroyGameObject(GameObject g)
        {
            var all = g.Preorder(true);
            foreach (var x in all)
                foreach (var c in x.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_on && !mb.m_destroyed) { mb.m_on = false; Messages.Call(mb, "OnDisable"); }
            foreach (var x in all)
                foreach (var c in x.m_components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_destroyed)
                    {
                        Coroutines.StopAll(mb);
                        if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
                    }
            foreach (var x in all)
            {
                foreach (var c in x.m_components) { c.m_destroyed = true; if (c is MonoBehaviour mb) Coroutines.StopAll(mb); }
                x.m_destroyed = true;
            }
            g.m_transform.m_parent?.m_children.Remove(g.m_transform);
            g.m_transform.m_parent = null;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_on) { mb.m_on = false; Messages.Call(mb, "OnDisable"); }
                Coroutines.StopAll(mb);
                if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
                Coroutines.StopAll(mb);
            }
            c.m_go?.m_components.Remove(c);
            c.m_destroyed = true;
        }

        static void RunDestroys()
        {
            double now = Time.s_time + 1e-6;
            var due = destroys.FindAll(d => now >= d.due);
            destroys.RemoveAll(d => now >= d.due);
            foreach (var d in due) DestroyNow(d.obj);
        }

        static void Compact()
        {
            objects.RemoveAll(o => o.m_destroyed);
            behaviours.RemoveAll(o => o.m_destroyed);
            animators.RemoveAll(o => o.m_destroyed);
            destroys.RemoveAll(d => d.obj.m_destroyed);
            Coroutines.Compact();
        }

        // ---------------- scenes ----------------
        /// <summary>Runs the due Destroys, destroys the current scene (keeping persistent objects and host-made assets) and runs the builder in loading mode.</summary>
        internal static void LoadScene(string name, Action builder)
        {
            // As in the engine, objects already destroyed this frame are gone before the next scene loads.
            RunDestroys();
            foreach (var go in objects.ToArray())
            {
                if (go.m_destroyed || go.m_transform.m_parent != null || go.m_persistent) continue;
                if (go.m_prefab && !go.m_fromBuilder) continue;
                DestroyNow(go);
            }
            Compact();
            SceneManager.s_active = new Scene(name);
            Time.s_levelLoadTime = Time.s_time;
            inBuilder = true;
            BeginLoad();
            try { builder?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { inBuilder = false; EndLoad(); }
        }

        // ---------------- frames ----------------
        /// <summary>Runs one frame: time, Start, Update, coroutines, animators, LateUpdate, end-of-frame coroutines,
        /// pending Destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("EngineHost.Frame() called from inside a frame.");
            inFrame = true;
            try
            {
                // Each frame advances time by exactly 1 / FrameRate (30 fps gives about 0.0333 s),
                // unlike Unity, where deltaTime is measured from real frame times.
                Time.Advance(1.0 / FrameRate);
                Input.BeginFrame();
                RunStarts();
                // No FixedUpdate step runs here; Unity's player loop also calls FixedUpdate at its
                // fixed timestep.
                RunUpdates("Update");
                Coroutines.RunPass(false);
                float dt = Time.deltaTime;
                foreach (var a in animators.ToArray())
                    if (!a.m_destroyed && a.enabled && a.m_go.IsLive) a.Advance(dt);
                RunUpdates("LateUpdate");
                Coroutines.RunPass(true);
                RunDestroys();
                Compact();
            }
            finally
            {
                inFrame = false;
                Input.EndFrame();
            }
            SceneManager.RunPending();
        }

        /// <summary>Runs round(seconds * FrameRate) frames.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * FrameRate);
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Destroys every object (scene, persistent, assets), clears pending work and resets Time, Input,
        /// Random, Application and the Camera.main cache. Registered scenes are kept unless clearScenes is true.</summary>
        public static void Reset(bool clearScenes)
        {
            if (inFrame) throw new InvalidOperationException("EngineHost.Reset() called from inside a frame.");
            loadDepth = 0;
            inBuilder = false;
            foreach (var go in objects.ToArray())
                if (!go.m_destroyed && go.m_transform.m_parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); animators.Clear(); destroys.Clear(); dying.Clear();
            Coroutines.Clear();
            SceneManager.ResetState(clearScenes);
            Time.Reset();
            Input.Reset();
            Random.Reset();
            Application.ResetState();
            Camera.s_main = null;
        }
    }
}
