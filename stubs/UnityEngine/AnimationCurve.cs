// Stand-in for the Unity engine (Keyframe, AnimationCurve): the engine can't be had here; evaluates for real (Hermite).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; tangentMode = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0;
        }
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
        public int tangentMode { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_keys = new List<Keyframe>();

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public Keyframe[] keys
        {
            get => m_keys.ToArray();
            set
            {
                m_keys = new List<Keyframe>(value ?? new Keyframe[0]);
                m_keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length => m_keys.Count;
        public Keyframe this[int index] => m_keys[index];

        public int AddKey(Keyframe key)
        {
            for (int i = 0; i < m_keys.Count; i++)
            {
                if (m_keys[i].time == key.time) return -1;
                if (m_keys[i].time > key.time) { m_keys.Insert(i, key); return i; }
            }
            m_keys.Add(key);
            return m_keys.Count - 1;
        }

        public int AddKey(float time, float value)
        {
            int i = AddKey(new Keyframe(time, value));
            if (i >= 0) SmoothTangents(i, 0f);
            return i;
        }

        /// <summary>
        /// If a key already sits at the new time, AddKey returns -1 and the moved key is simply
        /// dropped; Unity's MoveKey instead keeps the old key's time in that case.
        /// </summary>
        public int MoveKey(int index, Keyframe key)
        {
            m_keys.RemoveAt(index);
            return AddKey(key);
        }

        public void RemoveKey(int index) { m_keys.RemoveAt(index); }

        /// <summary>
        /// The weight argument is ignored in this stub, unlike Unity, where it sets how strongly
        /// the tangents are smoothed. End keys always get flat tangents here.
        /// </summary>
        public void SmoothTangents(int index, float weight)
        {
            Keyframe k = m_keys[index];
            float slope = 0f;
            if (index > 0 && index < m_keys.Count - 1)
            {
                Keyframe p = m_keys[index - 1], n = m_keys[index + 1];
                if (n.time != p.time) slope = (n.value - p.value) / (n.time - p.time);
            }
            k.inTangent = slope;
            k.outTangent = slope;
            m_keys[index] = k;
        }

        static float WrapTime(float t, float start, float end, WrapMode mode)
        {
            float len = end - start;
            if (len <= 0f) return start;
            switch (mode)
            {
                case WrapMode.Loop:
                    return start + Mathf.Repeat(t - start, len);
                case WrapMode.PingPong:
                    return start + Mathf.PingPong(t - start, len);
                default:
                    return Mathf.Clamp(t, start, end);
            }
        }

        public float Evaluate(float time)
        {
            int n = m_keys.Count;
            if (n == 0) return 0f;
            if (n == 1) return m_keys[0].value;
            float start = m_keys[0].time, end = m_keys[n - 1].time;
            if (time < start) time = WrapTime(time, start, end, preWrapMode);
            else if (time > end) time = WrapTime(time, start, end, postWrapMode);

            int i = 0;
            while (i < n - 2 && time > m_keys[i + 1].time) i++;
            Keyframe a = m_keys[i], b = m_keys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
            => new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
    }
}
