// Stand-in for the Unity engine (UnityEngine): Animator state machine, controller, clips, events and AnimationCurve. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
    }

    public class AnimationClip : Object
    {
        List<AnimationEvent> m_events = new List<AnimationEvent>();
        public float length { get; set; }
        public void AddEvent(AnimationEvent evt) { m_events.Add(evt); Sort(); }
        void Sort() => m_events.Sort((a, b) => a.time.CompareTo(b.time));
        internal List<AnimationEvent> EventList => m_events;
    }

    public class RuntimeAnimatorController : Object
    {
        internal class Transition { public string from, to, trigger; }
        internal readonly List<Transition> transitions = new List<Transition>();
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];

        /// <summary>Stand-in only. fromState null = from any state; trigger null = taken when the from-state's clip ends.</summary>
        public void AddTransition(string fromState, string toState, string trigger = null)
            => transitions.Add(new Transition { from = fromState, to = toState, trigger = trigger });

        internal AnimationClip Clip(string state)
        {
            if (state == null || animationClips == null) return null;
            foreach (var c in animationClips) if (c != null && c.name == state) return c;
            return null;
        }
    }

    public class Animator : Behaviour
    {
        [Serializable]
        internal class Layer { public string state; public float time; public bool fresh; }

        Dictionary<int, Layer> m_layers = new Dictionary<int, Layer>();
        Dictionary<string, float> m_floats = new Dictionary<string, float>();
        List<string> m_triggers = new List<string>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        /// <summary>Records the layer's current state and restarts its time (at normalizedTime * clip length when given).</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            // Any negative layer means layer 0 here, while Unity's -1 plays the first layer that
            // has a state of that name.
            if (layer < 0) layer = 0;
            float start = 0f;
            if (normalizedTime >= 0f) { var clip = runtimeAnimatorController?.Clip(stateName); if (clip != null) start = normalizedTime * clip.length; }
            Enter(layer, stateName, start);
        }

        void Enter(int layer, string state, float time)
        {
            if (!m_layers.TryGetValue(layer, out var l)) m_layers[layer] = l = new Layer();
            l.state = state; l.time = time; l.fresh = true;
        }

        public void SetTrigger(string name)
        {
            if (!m_triggers.Contains(name)) m_triggers.Add(name);
            // The trigger is acted on at once and the state switches with no blend, where Unity
            // applies triggers and transition durations during its Animator update.
            TakeTriggers();
        }
        public void SetFloat(string name, float value) => m_floats[name] = value;

        /// <summary>Stand-in only: current state name of a layer, or null.</summary>
        public string GetState(int layer = 0) => m_layers.TryGetValue(layer, out var l) ? l.state : null;

        /// <summary>Trigger transitions from layer 0's current state (or from any state) are taken at once.</summary>
        void TakeTriggers()
        {
            var ctrl = runtimeAnimatorController;
            if (ctrl == null) return;
            for (int guard = 0; guard < 16 && m_triggers.Count > 0; guard++)
            {
                // Only layer 0 is checked for trigger transitions here; Unity evaluates each
                // layer's own state machine.
                string cur = GetState(0);
                RuntimeAnimatorController.Transition hit = null;
                foreach (var tr in ctrl.transitions)
                    if (tr.trigger != null && m_triggers.Contains(tr.trigger) && (tr.from == null || tr.from == cur)) { hit = tr; break; }
                if (hit == null) return;
                m_triggers.Remove(hit.trigger);
                Enter(0, hit.to, 0f);
            }
        }

        /// <summary>Advances every layer: fires clip events in (old, new] (from 0 inclusive on a state's first frame)
        /// and follows exit-time transitions when a clip ends.</summary>
        internal void Advance(float dt)
        {
            TakeTriggers();
            var ctrl = runtimeAnimatorController;
            foreach (var key in new List<int>(m_layers.Keys))
            {
                var l = m_layers[key];
                if (l.state == null) continue;
                string state = l.state;
                float old = l.time, now = old + dt * speed;
                bool fresh = l.fresh;
                l.time = now; l.fresh = false;
                var clip = ctrl?.Clip(state);
                if (clip == null) continue;
                foreach (var e in clip.EventList.ToArray())
                {
                    if (!((e.time > old || (fresh && e.time >= old)) && e.time <= now)) continue;
                    FireEvent(e);
                    if (m_destroyed || !ReferenceEquals(m_layers[key], l) || l.state != state || l.fresh) break;
                }
                if (m_destroyed) return;
                if (l.state != state || l.fresh || now < clip.length) continue;
                foreach (var tr in ctrl.transitions)
                    if (tr.trigger == null && (tr.from == null || tr.from == state)) { Enter(key, tr.to, 0f); break; }
            }
        }

        void FireEvent(AnimationEvent e)
        {
            bool found = false;
            foreach (var c in m_go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                if (Messages.SendWith(mb, e.functionName, pt =>
                        pt == typeof(string) ? e.stringParameter :
                        pt == typeof(float) ? e.floatParameter :
                        pt == typeof(int) ? e.intParameter :
                        pt == typeof(AnimationEvent) ? e :
                        typeof(Object).IsAssignableFrom(pt) ? (object)e.objectReferenceParameter : null, true))
                    found = true;
            }
            if (!found) Debug.LogError("'" + gameObject.name + "' AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys) { if (keys != null) m_keys.AddRange(keys); Sort(); }
        void Sort() => m_keys.Sort((a, b) => a.time.CompareTo(b.time));

        /// <summary>Piecewise linear between keys clamped at the ends.</summary>
        public float Evaluate(float t)
        {
            if (m_keys.Count == 0) return 0f;
            if (t <= m_keys[0].time) return m_keys[0].value;
            var last = m_keys[m_keys.Count - 1];
            if (t >= last.time) return last.value;
            for (int i = 1; i < m_keys.Count; i++)
            {
                var a = m_keys[i - 1]; var b = m_keys[i];
                if (t > b.time) continue;
                // Tangents are ignored: values change linearly between keys, where Unity
                // interpolates a cubic Hermite curve using inTangent and outTangent.
                float u = b.time > a.time ? (t - a.time) / (b.time - a.time) : 1f;
                return a.value + (b.value - a.value) * u;
            }
            return last.value;
        }
    }
}
