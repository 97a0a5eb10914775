// Stand-in for the Unity engine (UnityEngine): coroutine handles, yield instructions and the coroutine scheduler. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;
        internal int yieldFrame;
        internal double resumeAt;
        internal bool done, implicitNested;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        double m_until = -1;
        public override bool keepWaiting
        {
            get
            {
                if (m_until < 0) m_until = Time.s_real + waitTime;
                if (Time.s_real + 1e-6 < m_until) return true;
                m_until = -1; return false;
            }
        }
    }

    /// <summary>Runs coroutines: each one is stepped synchronously when started, then resumed by EngineHost.Frame.</summary>
    internal static class Coroutines
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string method, bool nested = false)
        {
            if (routine == null) throw new NullReferenceException("StartCoroutine: routine is null");
            if (mb.m_destroyed || mb.m_go == null || !mb.m_go.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine, method = method, implicitNested = nested };
            mb.m_coroutines.Add(c);
            all.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.done) return;
            if (!more) { c.done = true; c.owner.m_coroutines.Remove(c); return; }
            object y = c.routine.Current;
            c.wait = y;
            c.yieldFrame = Time.frameCount;
            if (y is WaitForSeconds ws) c.resumeAt = Time.s_time + ws.m_Seconds;
            else if (y is WaitForSecondsRealtime wr) c.resumeAt = Time.s_real + wr.waitTime;
            else if (y is IEnumerator e && !(y is CustomYieldInstruction)) c.wait = Start(c.owner, e, null, true);
        }

        internal static void Stop(Coroutine c)
        {
            if (c == null || c.done) return;
            c.done = true;
            c.owner.m_coroutines.Remove(c);
            if (c.wait is Coroutine n && n.implicitNested) Stop(n);
        }

        internal static void StopAll(MonoBehaviour mb)
        {
            foreach (var c in mb.m_coroutines.ToArray()) Stop(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.done) return false;
            if (c.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.yieldFrame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.s_time + 1e-6 >= c.resumeAt;
                case WaitForSecondsRealtime _: return Time.s_real + 1e-6 >= c.resumeAt;
                case Coroutine n: return n.done;
                case CustomYieldInstruction cy:
                    try { return !cy.keepWaiting; } catch (Exception e) { Debug.LogException(e); return true; }
                default: return true;
            }
        }

        /// <summary>One resume pass (normal, or the end-of-frame pass), over the coroutines existing when it starts.</summary>
        internal static void RunPass(bool endOfFrame)
        {
            foreach (var c in all.ToArray())
                if (Ready(c, endOfFrame) && c.owner.m_go != null && c.owner.m_go.IsLive) Step(c);
        }

        internal static void Compact() => all.RemoveAll(c => c.done);
        internal static void Clear() { foreach (var c in all) c.done = true; all.Clear(); }
    }
}
