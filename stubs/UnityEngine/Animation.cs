// Stand-in for the Unity engine (legacy Animation, AnimationState, AnimationClip, AnimationEvent, Animator, ParticleSystem): the engine can't be had here; state kept, nothing posed; a state's time runs with Time.time so a played clip ends after its length.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public AnimationEvent() { functionName = ""; stringParameter = ""; messageOptions = SendMessageOptions.RequireReceiver; }
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public SendMessageOptions messageOptions { get; set; }
        public AnimationState animationState { get; internal set; }
        public bool isFiredByLegacy => animationState != null;
        public bool isFiredByAnimator => false;
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_events = new List<AnimationEvent>();

        public AnimationClip() { }

        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// In Unity a clip made with new starts with legacy false and must be set true before the
        /// Animation component can use it; this stub starts it true.
        /// </summary>
        public bool legacy { get; set; } = true;
        public bool empty => length <= 0f;
        public bool isLooping => wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong;
        public Bounds localBounds { get; set; }

        public AnimationEvent[] events
        {
            get => m_events.ToArray();
            set { m_events.Clear(); if (value != null) m_events.AddRange(value); m_events.Sort((a, b) => a.time.CompareTo(b.time)); }
        }
        public void AddEvent(AnimationEvent evt)
        {
            if (evt == null) throw new ArgumentNullException(nameof(evt));
            m_events.Add(evt);
            m_events.Sort((a, b) => a.time.CompareTo(b.time));
        }
        /// <summary>
        /// Unity removes the clip's curves; this stub stores none, so nothing changes, not even
        /// length.
        /// </summary>
        public void ClearCurves() { }
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            // Unity stores the curve and animates the property. This stub only raises length to
            // the last key's time, so keys at 0 and 2.5 give a length of at least 2.5.
            if (curve != null && curve.length > 0) length = Math.Max(length, curve[curve.length - 1].time);
        }
        public void EnsureQuaternionContinuity() { }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public sealed class AnimationState
    {
        internal Animation m_owner;
        float m_time;
        float m_stamp;
        bool m_enabled;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_owner = owner;
            this.clip = clip;
            this.name = name;
            wrapMode = owner.wrapMode;
        }

        internal AnimationState CopyFor(Animation owner)
        {
            return new AnimationState(owner, clip, name) { wrapMode = wrapMode, speed = speed, weight = weight, layer = layer, blendMode = blendMode };
        }

        public AnimationClip clip { get; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length => clip != null ? clip.length : 0f;

        static float Now => Time.time;

        bool Ends => wrapMode == WrapMode.Once || wrapMode == WrapMode.Default;

        // A non-looping state stops (and rewinds) once its time passes the clip's length.
        void Refresh()
        {
            if (!m_enabled) return;
            float t = m_time + (Now - m_stamp) * speed;
            if (Ends && (speed >= 0f ? t >= length : t <= 0f))
            {
                m_enabled = false;
                m_time = 0f;
                m_stamp = Now;
            }
        }

        public float time
        {
            get
            {
                Refresh();
                return m_enabled ? m_time + (Now - m_stamp) * speed : m_time;
            }
            set { Refresh(); m_time = value; m_stamp = Now; }
        }

        public float normalizedTime
        {
            get => length > 0f ? time / length : 0f;
            set => time = value * length;
        }

        public float normalizedSpeed
        {
            get => length > 0f ? speed / length : 0f;
            set => speed = value * length;
        }

        public bool enabled
        {
            get { Refresh(); return m_enabled; }
            set
            {
                Refresh();
                if (value == m_enabled) return;
                m_time = m_enabled ? m_time + (Now - m_stamp) * speed : m_time;
                m_stamp = Now;
                m_enabled = value;
            }
        }

        internal bool playing => enabled;

        internal void Start(bool rewind)
        {
            Refresh();
            if (rewind || !m_enabled)
            {
                if (!m_enabled || rewind) { m_time = speed < 0f ? length : 0f; }
                m_stamp = Now;
                m_enabled = true;
            }
            if (weight <= 0f) weight = 1f;
        }

        internal void Halt(bool rewind)
        {
            m_enabled = false;
            if (rewind) m_time = 0f;
            m_stamp = Now;
        }

        /// <summary>
        /// Unity limits the state to this transform and, when recursive, its children; this stub
        /// ignores that.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        [SerializeField] AnimationClip m_Animation;
        [SerializeField] AnimationClip[] m_Animations = new AnimationClip[0];
        List<AnimationState> m_states;

        public AnimationClip clip { get => m_Animation; set => m_Animation = value; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        List<AnimationState> States()
        {
            if (m_states != null && (m_states.Count == 0 || m_states[0].m_owner == this)) return m_states;
            var built = new List<AnimationState>();
            if (m_states != null)
                foreach (AnimationState s in m_states) built.Add(s.CopyFor(this));
            else
            {
                if (m_Animations != null)
                    foreach (AnimationClip c in m_Animations)
                        if (c != null && built.Find(s => s.name == c.name) == null) built.Add(new AnimationState(this, c, c.name));
                if (m_Animation != null && built.Find(s => s.name == m_Animation.name) == null) built.Add(new AnimationState(this, m_Animation, m_Animation.name));
            }
            m_states = built;
            return m_states;
        }

        AnimationState Find(string name) => States().Find(s => s.name == name);

        public AnimationState this[string name] => Find(name);

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States()) if (s.playing) return true;
                return false;
            }
        }
        public bool IsPlaying(string name)
        {
            AnimationState s = Find(name);
            return s != null && s.playing;
        }

        public bool Play() => Play(PlayMode.StopSameLayer);
        public bool Play(PlayMode mode) => m_Animation != null && Play(m_Animation.name, mode);
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState target = Find(animation);
            if (target == null) return false;
            foreach (AnimationState s in States())
                if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer)) s.Halt(true);
            target.Start(false);
            return true;
        }

        public void CrossFade(string animation) => CrossFade(animation, 0.3f, PlayMode.StopSameLayer);
        public void CrossFade(string animation, float fadeLength) => CrossFade(animation, fadeLength, PlayMode.StopSameLayer);
        /// <summary>
        /// Unity fades this clip in and the others out over fadeLength; here fadeLength is ignored
        /// and Play runs, so other states stop at once.
        /// </summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);

        public void Blend(string animation) => Blend(animation, 1f, 0.3f);
        public void Blend(string animation, float targetWeight) => Blend(animation, targetWeight, 0.3f);
        /// <summary>
        /// Unity moves the weight to targetWeight over fadeLength; here it jumps at once, and a
        /// targetWeight of 0 or less becomes 1 in Start.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = Find(animation);
            if (s == null) return;
            s.weight = targetWeight;
            s.Start(false);
        }

        public AnimationState PlayQueued(string animation) => PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
        public AnimationState PlayQueued(string animation, QueueMode queue) => PlayQueued(animation, queue, PlayMode.StopSameLayer);
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            // Unity returns a new copy of the state that plays after the others finish. Here
            // CompleteOthers, while anything plays, returns the existing state without starting
            // it.
            if (queue == QueueMode.CompleteOthers && isPlaying) return Find(animation);
            return Play(animation, mode) ? Find(animation) : null;
        }
        public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) => PlayQueued(animation, queue);
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) => PlayQueued(animation, queue, mode);

        public void Stop() { foreach (AnimationState s in States()) s.Halt(true); }
        public void Stop(string name) { AnimationState s = Find(name); if (s != null) s.Halt(true); }
        public void Rewind() { foreach (AnimationState s in States()) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = Find(name); if (s != null) s.time = 0f; }
        /// <summary>
        /// Unity applies the current states to the object; this stub poses nothing.
        /// </summary>
        public void Sample() { }

        public void AddClip(AnimationClip clip, string newName) => AddClip(clip, newName, 0, int.MaxValue, false);
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) => AddClip(clip, newName, firstFrame, lastFrame, false);
        /// <summary>
        /// Unity builds the state from the frame range and loop frame; here all three are ignored
        /// and the whole clip is used.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
        {
            if (clip == null) throw new NullReferenceException("clip");
            List<AnimationState> states = States();
            int i = states.FindIndex(s => s.name == newName);
            var st = new AnimationState(this, clip, newName);
            if (i >= 0) states[i] = st; else states.Add(st);
        }
        public void RemoveClip(AnimationClip clip) { States().RemoveAll(s => s.clip == clip); }
        public void RemoveClip(string clipName) { States().RemoveAll(s => s.name == clipName); }
        public int GetClipCount() => States().Count;
        public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.clip : null; }
        public void SyncLayer(int layer) { }

        public IEnumerator GetEnumerator() => States().ToArray().GetEnumerator();
    }

    public struct AnimatorStateInfo
    {
        internal int m_hash;
        internal float m_normalizedTime;
        internal float m_length;
        public int fullPathHash => m_hash;
        public int shortNameHash => m_hash;
        public int nameHash => m_hash;
        public float normalizedTime => m_normalizedTime;
        public float length => m_length;
        public float speed => 1f;
        public bool loop => false;
        public bool IsName(string name) => Animator.StringToHash(name) == m_hash;
        public bool IsTag(string tag) => false;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        int m_state;
        float m_stateStart;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public int layerCount => 1;
        public bool isInitialized => true;

        /// <summary>
        /// Unity uses its own hash rather than string.GetHashCode, so hashes taken from Unity will
        /// not match; IsName still works because both sides call this.
        /// </summary>
        public static int StringToHash(string name) => name == null ? 0 : name.GetHashCode();

        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        /// <summary>
        /// Unity starts at normalizedTime on the given layer; here both are ignored.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { m_state = stateNameHash; m_stateStart = Time.time; }
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Play(stateName, layer);

        /// <summary>
        /// Unity's normalizedTime is a fraction of the state's length. Here it is elapsed seconds
        /// times speed, and length is 0, so a state played 1.5 s earlier at speed 2 reports 3.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo { m_hash = m_state, m_normalizedTime = (Time.time - m_stateStart) * speed, m_length = 0f };
        public bool IsInTransition(int layerIndex) => false;

        /// <summary>
        /// Unity clears a trigger when a transition uses it; here it stays set until ResetTrigger
        /// or Rebind.
        /// </summary>
        public void SetTrigger(string name) { m_params[name] = true; }
        public void ResetTrigger(string name) { m_params.Remove(name); }
        public void SetBool(string name, bool value) { m_params[name] = value; }
        public bool GetBool(string name) => m_params.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) { m_params[name] = value; }
        /// <summary>
        /// Unity damps toward value over dampTime; here it is set at once.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { m_params[name] = value; }
        public float GetFloat(string name) => m_params.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) { m_params[name] = value; }
        public int GetInteger(string name) => m_params.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void Rebind() { m_params.Clear(); m_state = 0; }
        public void Update(float deltaTime) { }
    }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

    public class ParticleSystem : Component
    {
        bool m_playing;
        bool m_paused;
        float m_playStart;

        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
        /// <summary>
        /// Unity counts live particles; Emit, Simulate and Clear do nothing in this stub, so the
        /// count stays 0.
        /// </summary>
        public int particleCount => 0;
        public uint randomSeed { get; set; }

        // A non-looping system stops once its duration has passed.
        public bool isPlaying
        {
            get
            {
                if (m_playing && !loop && (Time.time - m_playStart) * playbackSpeed >= startDelay + duration) m_playing = false;
                return m_playing && !m_paused;
            }
        }
        public bool isPaused => m_paused;
        public bool isStopped => !isPlaying && !m_paused;
        public bool isEmitting => isPlaying && enableEmission;
        public float time { get => m_playing ? (Time.time - m_playStart) * playbackSpeed : 0f; set => m_playStart = Time.time - value; }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren || gameObject == null) return new[] { this };
            return gameObject.GetComponentsInChildren<ParticleSystem>(true);
        }

        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { if (!p.m_playing || p.m_paused) { if (!p.m_paused) p.m_playStart = Time.time; p.m_playing = true; p.m_paused = false; } } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_playing = false; p.m_paused = false; } }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) if (p.m_playing) p.m_paused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart) { }
        public void Emit(int count) { }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem p in Systems(withChildren)) if (p.isPlaying) return true;
            return false;
        }
    }
}
