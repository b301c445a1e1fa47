// Stand-in for DOTween's core (DG.Tweening): Tween, Tweener, Sequence, DOTween.Sequence(), the ease curves, loops,
// delays and callbacks, and the chained settings (SetEase, SetDelay, SetLoops, SetUpdate, OnComplete...) and Kill as
// extension methods, so they are safe on a null tween. Tweens advance once a frame in the player loop, after Update,
// by scaled time (unscaled with SetUpdate(true)). Safe mode: a tween whose target was destroyed is killed silently.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these ten eases exist in this stub, while DOTween's Ease also has the other In, Out and
    /// InOut curves and Flash; every value after Unset and Linear therefore carries a different
    /// number than in DOTween.
    /// </summary>
    public enum Ease { Unset, Linear, InOutSine, InQuad, OutQuad, OutCubic, OutQuart, OutExpo, OutElastic, OutBounce }
    /// <summary>
    /// DOTween's LoopType also has Incremental, which this stub leaves out.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// DOTween's RotateMode also has WorldAxisAdd, placed before LocalAxisAdd, so LocalAxisAdd is 2
    /// here and 3 in DOTween.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }
    /// <summary>
    /// DOTween's AxisConstraint also has None (0), Z (8) and W (16); this stub keeps only X and Y
    /// with the same values.
    /// </summary>
    [Flags]
    public enum AxisConstraint { X = 2, Y = 4 }

    public abstract class Tween
    {
        internal float duration;
        internal float delay, delayElapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType;
        internal bool isIndependentUpdate;
        internal bool active = true, startupDone, isComplete;
        internal int completedLoops;
        internal float position;
        internal Object target;
        internal Sequence parent;
        internal TweenCallback onComplete, onKill, onStepComplete;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal float Elapsed => isComplete ? FullDuration : completedLoops * duration + position;

        internal abstract void Startup();
        // Sets the values at a point along start -> end (0..1).
        internal abstract void Apply(float eased);
        internal virtual void LoopRestarted() { }

        internal virtual bool TargetGone()
        {
            if (ReferenceEquals(target, null)) return false;
            return target == null || (target is Component c && c.gameObject == null);
        }

        void Render()
        {
            float u = duration > 0 ? position / duration : 1;
            bool backwards = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
            float e = EaseManager.Evaluate(easeType, backwards ? 1 - u : u);
            Apply(e);
        }

        void DoStartup()
        {
            if (startupDone) return;
            startupDone = true;
            Startup();
        }

        // Moves forward by dt (after the delay), loop by loop, firing the callbacks.
        internal void Advance(float dt)
        {
            DoStartup();
            while (active && !isComplete)
            {
                float left = duration - position;
                if (dt < left - 1e-5f)
                {
                    position += dt;
                    Render();
                    return;
                }
                dt = Math.Max(0, dt - left);
                position = duration;
                Render();
                if (!active) return;
                completedLoops++;
                TweenManager.Callback(onStepComplete);
                if (loops >= 0 && completedLoops >= loops)
                {
                    isComplete = true;
                    TweenManager.Callback(onComplete);
                    if (parent == null) TweenManager.Kill(this);
                    return;
                }
                position = 0;
                if (loopType != LoopType.Yoyo) LoopRestarted();
                if (duration <= 0) return;
            }
        }

        // Sets the position directly (a Sequence going backwards or rewinding): no callbacks.
        internal void Jump(float elapsed)
        {
            DoStartup();
            isComplete = false;
            int n = duration > 0 ? (int)(elapsed / duration) : 0;
            if (loops >= 0 && n >= loops) n = loops - 1;
            completedLoops = Math.Max(0, n);
            position = Math.Min(duration, elapsed - completedLoops * duration);
            Render();
        }

        internal void Complete()
        {
            if (!active || isComplete || loops < 0) return;
            DoStartup();
            delayElapsed = delay;
            completedLoops = loops - 1;
            position = duration;
            Render();
            if (!active) return;
            completedLoops = loops;
            isComplete = true;
            TweenManager.Callback(onComplete);
            if (parent == null) TweenManager.Kill(this);
        }
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> setter;

        internal Tweener() { easeType = Ease.OutQuad; }

        internal override void Startup() => startup?.Invoke();
        internal override void Apply(float eased) => setter(eased);
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float time, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        internal float lastTweenInsertTime;
        float lastT = -1;

        internal Sequence() { easeType = Ease.Linear; }

        internal override void Startup() { }

        internal override bool TargetGone() => items.Any(i => i.tween != null && i.tween.TargetGone());

        internal void Insert(float time, Tween t, TweenCallback callback)
        {
            if (t != null)
            {
                if (t.parent != null || !t.active) return;
                t.parent = this;
                if (t.loops < 0) t.loops = 1;
                TweenManager.Remove(t);
                duration = Math.Max(duration, time + t.delay + t.FullDuration);
            }
            else duration = Math.Max(duration, time);
            items.Add((time, t, callback));
        }

        internal void Prepend(float interval)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].time + interval, items[i].tween, items[i].callback);
            duration += interval;
            lastTweenInsertTime = 0;
        }

        internal override void Apply(float eased)
        {
            float T = eased * duration;
            if (T >= lastT)
            {
                float from = lastT;
                lastT = T;
                foreach (var item in items.ToArray())
                {
                    if (!active) return;
                    if (item.tween == null)
                    {
                        if (from < item.time && item.time <= T) TweenManager.Callback(item.callback);
                        continue;
                    }
                    Tween c = item.tween;
                    float local = T - item.time - c.delay;
                    if (local < 0 && !c.startupDone) continue;
                    local = Local(c, local);
                    if (local < c.Elapsed) c.Jump(local);
                    else if (!c.isComplete) c.Advance(local - c.Elapsed);
                }
            }
            else
            {
                lastT = T;
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    Tween c = items[i].tween;
                    if (c == null || !c.startupDone) continue;
                    c.Jump(Local(c, T - items[i].time - c.delay));
                }
            }
        }

        static float Local(Tween c, float local)
        {
            float full = c.FullDuration;
            if (local < 0) return 0;
            return full - local < 1e-4f ? full : local;
        }

        internal override void LoopRestarted()
        {
            Apply(0);
            lastT = -1;
        }
    }

    /// <summary>
    /// This stub's DOTween class offers only Sequence(), while DOTween's has Init, To, Kill,
    /// KillAll, Clear and more.
    /// </summary>
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenManager.Add(s);
            return s;
        }
    }

    // Holds the running tweens; the player loop ticks them once a frame after Update.
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager() { Engine.tweenTick += Update; }

        internal static void Add(Tween t) => tweens.Add(t);
        internal static void Remove(Tween t) => tweens.Remove(t);

        internal static Tweener To(Object target, float duration, Action startup, Action<float> setter)
        {
            var t = new Tweener { target = target, duration = Math.Max(0, duration), startup = startup, setter = setter };
            Add(t);
            return t;
        }

        static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.parent != null) continue;
                if (t.TargetGone()) { Kill(t, false); continue; }
                float dt = t.isIndependentUpdate ? unscaledDeltaTime : deltaTime;
                if (dt <= 0) continue;
                if (t.delayElapsed < t.delay)
                {
                    t.delayElapsed += dt;
                    if (t.delayElapsed < t.delay - 1e-5f) continue;
                    dt = Math.Max(0, t.delayElapsed - t.delay);
                    t.delayElapsed = t.delay;
                }
                // Safe mode: a setter that fails (a missing target) kills its tween without a word.
                try { t.Advance(dt); }
                catch (Exception) { Kill(t, false); }
            }
        }

        internal static void Kill(Tween t, bool callbacks = true)
        {
            if (!t.active) return;
            t.active = false;
            tweens.Remove(t);
            if (callbacks) Callback(t.onKill);
            if (t is Sequence s)
                foreach (var item in s.items)
                    if (item.tween != null) Kill(item.tween, callbacks);
        }

        // Safe mode: an error inside a callback is logged and the tween goes on.
        internal static void Callback(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogWarning("DOTween ► An error inside a tween callback was taken care of: " + e); }
        }
    }

    // Robert Penner's curves, as DOTween's EaseManager has them (overshoot 1.70158, elastic period 0.3), on 0..1.
    internal static class EaseManager
    {
        const float S = 1.70158f;
        const float PI = (float)Math.PI;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(PI * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.Unset: case Ease.OutQuad: return -t * (t - 2);
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.OutQuart: t -= 1; return 1 - t * t * t * t;
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.OutElastic: return t <= 0 || t >= 1 ? t : Elastic(t, -10, 0.3f) + 1;
                case Ease.OutBounce: return OutBounce(t);
            }
            return t;
        }

        // The swing shared by the elastic curves: S * 2^(k t) * sin((t - s) 2pi / period).
        static float Elastic(float t, float k, float period)
        {
            float s = period / (2 * PI) * (float)Math.Asin(1 / S);
            return S * (float)Math.Pow(2, k * t) * (float)Math.Sin((t - s) * 2 * PI / period);
        }

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
        }
    }

    /// <summary>
    /// This stub has only these settings and Sequence builders; DOTween's TweenSettingsExtensions
    /// also has SetId, SetTarget, SetRelative, OnStart, OnUpdate, Insert, Prepend and others.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.delay = Math.Max(0, delay);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween => SetLoops(t, loops, LoopType.Restart);
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onKill = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onStepComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s == null || !s.active || t == null) return s;
            s.lastTweenInsertTime = s.duration;
            s.Insert(s.duration, t, null);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s == null || !s.active || t == null) return s;
            s.Insert(s.lastTweenInsertTime, t, null);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s == null || !s.active || callback == null) return s;
            s.Insert(s.duration, null, callback);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            if (s == null || !s.active) return s;
            s.Prepend(interval);
            return s;
        }
    }

    /// <summary>
    /// Kill is the only control this stub gives, while DOTween's TweenExtensions also has Play,
    /// Pause, Restart, Rewind, Complete, Goto and others.
    /// </summary>
    public static class TweenExtensions
    {
        // complete: sends the tween to its end first, firing OnComplete (no effect with infinite loops, as in DOTween).
        // A tween nested in a Sequence can't be killed alone.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.parent != null) return;
            if (complete) t.Complete();
            TweenManager.Kill(t);
        }
    }
}
