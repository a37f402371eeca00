// Stand-in for the Unity engine: Animation with its states and clips (time advances with the frames; no pose is
// computed), their events, and AnimationCurve. A clip is the one the start registered under its name
// (Engine.RegisterClip), else a blank placeholder of length 0, like missing art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class TrackedReference { }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Settable in this stub; in Unity, AnimationClip.length is read-only and comes from the
        /// clip's data.
        /// </summary>
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt) { events = events.Append(evt).ToArray(); }
        internal static readonly Dictionary<string, AnimationClip> s_Registered = new Dictionary<string, AnimationClip>();
    }

    // A clip's event: at its time the object playing the clip gets the message functionName.
    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    [Serializable]
    public class AnimationState : TrackedReference
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 0f;
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();
        AnimationClip m_Clip;

        // The default clip.
        public AnimationClip clip
        {
            get => m_Clip ??= new AnimationClip { name = m_GO != null ? m_GO.name : "clip" };
            set => m_Clip = value;
        }

        public AnimationState this[string name] => State(name);

        // A default clip that the scene gave plays when the object goes live.
        public bool playAutomatically { get; set; } = true;
        void OnEnable() { if (playAutomatically && m_Clip != null) Play(m_Clip.name); }

        AnimationState State(string name)
        {
            foreach (var s in m_States) if (s.name == name) return s;
            var c = m_Clip != null && m_Clip.name == name ? m_Clip
                : AnimationClip.s_Registered.TryGetValue(name, out var r) ? r : new AnimationClip { name = name };
            var st = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode };
            m_States.Add(st);
            return st;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
        }
        public AnimationClip GetClip(string name) => m_States.Find(s => s.name == name)?.clip;

        public bool isPlaying => m_States.Exists(s => s.enabled);
        public bool IsPlaying(string name) => m_States.Exists(s => s.enabled && s.name == name);

        public bool Play() => Play(clip.name, PlayMode.StopSameLayer);
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        public bool Play(PlayMode mode) => Play(clip.name, mode);
        public bool Play(string animation, PlayMode mode)
        {
            var st = State(animation);
            foreach (var s in m_States) if (s != st) { s.enabled = false; s.time = 0; }
            st.enabled = true;
            st.time = st.speed < 0 ? st.length : 0;
            // Always true in this stub, even for an unknown name, which gets a blank clip; Unity's
            // Play returns false when there is no clip to play.
            return true;
        }

        // Fading is not modelled: the clip plays at once.
        public void CrossFade(string animation) => Play(animation, PlayMode.StopSameLayer);
        public void CrossFade(string animation, float fadeLength) => Play(animation, PlayMode.StopSameLayer);

        public void Stop() { foreach (var s in m_States) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { foreach (var s in m_States) if (s.name == name) { s.enabled = false; s.time = 0; } }

        // Playing states advance with game time, sending the events they pass; a clip that does not loop
        // stops at its end.
        void Update()
        {
            foreach (var s in m_States.ToArray())
            {
                if (!s.enabled) continue;
                float from = s.time;
                s.time += Time.deltaTime * s.speed;
                bool loops = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever;
                if (s.clip != null && s.length > 0)
                    foreach (var e in s.clip.events)
                        for (float t = e.time + (float)Math.Floor(from / s.length) * s.length; t <= s.time; t += s.length)
                        {
                            if (t > from) m_GO.SendMessage(e.functionName);
                            if (!loops) break;
                        }
                if (!loops && (s.time >= s.length && s.speed > 0 || s.time <= 0 && s.speed < 0)) { s.enabled = false; s.time = 0; }
            }
        }

        public IEnumerator GetEnumerator() => new List<AnimationState>(m_States).GetEnumerator();
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    // Hermite curve through its keys; clamped outside the first and last key.
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
        public AnimationCurve() { }
        public int length => keys.Length;

        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                Keyframe k0 = keys[i], k1 = keys[i + 1];
                if (t > k1.time) continue;
                float dt = k1.time - k0.time;
                if (dt <= 0) return k1.value;
                float u = (t - k0.time) / dt, u2 = u * u, u3 = u2 * u;
                return (2 * u3 - 3 * u2 + 1) * k0.value + (u3 - 2 * u2 + u) * k0.outTangent * dt
                     + (-2 * u3 + 3 * u2) * k1.value + (u3 - u2) * k1.inTangent * dt;
            }
            return keys[keys.Length - 1].value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float s = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, s), new Keyframe(timeEnd, valueEnd, s, 0));
        }
    }
}
