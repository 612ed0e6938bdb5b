// Stand-in for the UniSWF Flash UI plug-in (pumpkin.tweener, pumpkin.utils): the plug-in can't be had here; time-based property tweens with callbacks, advanced once per engine frame.
using System;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.utils;
using UnityEngine;

namespace pumpkin.utils
{
    public class GenericCollection : Dictionary<string, object>
    {
        public void Concat(Dictionary<string, object> other)
        {
            if (other == null) { return; }
            foreach (var kv in other) { this[kv.Key] = kv.Value; }
        }
    }
}

namespace pumpkin.tweener
{
    public class TweenerObj
    {
        internal DisplayObject target;
        internal float time;
        internal float delay;
        internal string transition;
        internal float elapsed;
        internal bool started;
        internal readonly Dictionary<string, float> to = new Dictionary<string, float>();
        internal readonly Dictionary<string, float> from = new Dictionary<string, float>();
        private Action onStart;
        private Action onUpdate;
        private Action onComplete;

        public TweenerObj OnStart(Action action) { onStart += action; return this; }
        public TweenerObj OnUpdate(Action action) { onUpdate += action; return this; }
        public TweenerObj OnComplete(Action action) { onComplete += action; return this; }

        // Returns true once the tween has finished.
        internal bool step(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) { return false; }
            if (!started)
            {
                started = true;
                foreach (var key in to.Keys) { from[key] = get(key); }
                if (onStart != null) { onStart(); }
            }
            float t = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
            float k = ease(transition, t);
            foreach (var kv in to) { set(kv.Key, from[kv.Key] + (kv.Value - from[kv.Key]) * k); }
            if (onUpdate != null) { onUpdate(); }
            if (t < 1f) { return false; }
            if (onComplete != null) { onComplete(); }
            return true;
        }

        private float get(string key)
        {
            switch (key)
            {
                case "alpha": return target.alpha;
                case "x": return target.x;
                case "y": return target.y;
                case "scaleX": return target.scaleX;
                case "scaleY": return target.scaleY;
                case "gotoAndStop": return target is MovieClipPlayer ? ((MovieClipPlayer)target).currentFrame : 0f;
            }
            return 0f;
        }

        private void set(string key, float v)
        {
            switch (key)
            {
                case "alpha": target.alpha = v; break;
                case "x": target.x = v; break;
                case "y": target.y = v; break;
                case "scaleX": target.scaleX = v; break;
                case "scaleY": target.scaleY = v; break;
                case "gotoAndStop":
                    if (target is MovieClipPlayer) { ((MovieClipPlayer)target).gotoAndStop((int)Math.Round(v)); }
                    break;
            }
        }

        private static float ease(string name, float t)
        {
            switch (name)
            {
                case "easeInQuad": return t * t;
                case "easeOutQuad": return t * (2f - t);
                case "easeInCubic": return t * t * t;
                case "easeOutCubic": { float u = t - 1f; return u * u * u + 1f; }
                case "easeInOutCubic": return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
                case "easeInBack": { const float s = 1.70158f; return t * t * ((s + 1f) * t - s); }
                case "easeOutBack": { const float s = 1.70158f; float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
            }
            return t;
        }
    }

    public static class Tweener
    {
        private static readonly List<TweenerObj> tweens = new List<TweenerObj>();
        private static TweenerDriver driver;

        public static GenericCollection Hash(params object[] args)
        {
            var hash = new GenericCollection();
            for (int i = 0; i + 1 < args.Length; i += 2) { hash[(string)args[i]] = args[i + 1]; }
            return hash;
        }

        // Keys: "time" and "delay" in seconds, "transition" (easing name), any other key is a property to reach
        // (alpha, x, y, scaleX, scaleY, gotoAndStop = frame). A frame tween without a time runs at 30 frames a second.
        // A tween with no target is handed back but never runs.
        public static TweenerObj addTween(DisplayObject target, GenericCollection args)
        {
            var tween = new TweenerObj { target = target };
            if (target == null) { return tween; }
            foreach (var kv in args)
            {
                switch (kv.Key)
                {
                    case "time": tween.time = Convert.ToSingle(kv.Value); break;
                    case "delay": tween.delay = Convert.ToSingle(kv.Value); break;
                    case "transition": tween.transition = kv.Value as string; break;
                    default: tween.to[kv.Key] = Convert.ToSingle(kv.Value); break;
                }
            }
            if (!args.ContainsKey("time") && tween.to.ContainsKey("gotoAndStop") && target is MovieClipPlayer)
            {
                tween.time = Math.Abs(tween.to["gotoAndStop"] - ((MovieClipPlayer)target).currentFrame) / 30f;
            }
            tweens.Add(tween);
            ensureDriver();
            return tween;
        }

        public static void removeTweens(DisplayObject target)
        {
            tweens.RemoveAll(t => t.target == target);
        }

        internal static void update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) { continue; }
                bool done;
                try { done = t.step(dt); }
                catch (Exception e) { Debug.LogException(e); done = true; }
                if (done) { tweens.Remove(t); }
            }
        }

        private static void ensureDriver()
        {
            if (driver != null) { return; }
            var go = new GameObject("UniSWF Tweener");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<TweenerDriver>();
        }
    }

    internal class TweenerDriver : MonoBehaviour
    {
        public void Update()
        {
            Tweener.update(Time.deltaTime);
        }
    }
}
