// Stand-in for the DOTween plug-in (not DOTween itself): tweens stepped each frame by EngineHost.TweenStep, in scaled or unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum Ease { Linear, InOutSine, OutQuad }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed, lastLocal = -1f;
        internal int loops = 1, doneLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool independent, started, killed, inSequence;
        internal TweenCallback onComplete, onStepComplete;

        internal float FullDuration { get { return duration * Math.Max(loops, 1); } }

        internal abstract void Startup();
        internal abstract void SetPosition(float x);

        internal void Render(int loop, float f)
        {
            SetPosition(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - f : f);
        }

        internal void RenderAt(float t)
        {
            if (duration <= 0f || t >= FullDuration) { Render(Math.Max(loops, 1) - 1, 1f); return; }
            int loop = (int)(t / duration);
            Render(loop, t / duration - loop);
        }

        internal void Advance(float dt)
        {
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return;
                dt = -delay;
                delay = 0f;
            }
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            while (!killed && (duration <= 0f || elapsed >= duration))
            {
                elapsed = duration <= 0f ? 0f : elapsed - duration;
                Render(doneLoops, 1f);
                doneLoops++;
                DOTween.Call(onStepComplete);
                if (duration <= 0f || (loops >= 0 && doneLoops >= Math.Max(loops, 1)))
                {
                    killed = true;
                    DOTween.Call(onComplete);
                    return;
                }
            }
            if (!killed) Render(doneLoops, elapsed / duration);
        }
    }

    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup() { if (startup != null) startup(); }

        internal override void SetPosition(float x)
        {
            if (apply != null) apply(DOTween.Evaluate(ease, x));
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        readonly List<float> starts = new List<float>();
        float last;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t)
        {
            if (t == null) return this;
            t.inSequence = true;
            items.Add(t);
            starts.Add(duration);
            duration += t.FullDuration;
            return this;
        }

        internal override void Startup() { }

        internal override void SetPosition(float x)
        {
            float t = duration * DOTween.Evaluate(ease, x);
            bool forward = t >= last;
            last = t;
            int n = items.Count;
            for (int k = 0; k < n; k++)
            {
                int i = forward ? k : n - 1 - k;
                Tween c = items[i];
                float lt = Mathf.Clamp(t - starts[i], 0f, c.FullDuration);
                if (!c.started)
                {
                    if (!forward || t < starts[i]) continue;
                    c.started = true;
                    c.Startup();
                }
                else if (lt == c.lastLocal) continue;
                c.lastLocal = lt;
                c.RenderAt(lt);
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            EngineHost.TweenStep += Step;
            EngineHost.WorldReset += Clear;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        static void Clear()
        {
            foreach (Tween t in active) t.killed = true;
            active.Clear();
        }

        static void Step(float dt, float unscaledDt)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || t.inSequence) continue;
                UnityEngine.Object o = t.target as UnityEngine.Object;
                if (t.target != null && o == null) { t.killed = true; continue; }
                t.Advance(t.independent ? unscaledDt : dt);
            }
            active.RemoveAll(t => t.killed || t.inSequence);
        }

        internal static int Kill(object target)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
                if (!t.killed && !t.inSequence && ReferenceEquals(t.target, target)) { t.killed = true; n++; }
            return n;
        }

        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogWarning("DOTween: a tween callback failed: " + e); }
        }

        internal static float Evaluate(Ease ease, float x)
        {
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * x) - 1f);
                default: return x * (2f - x);
            }
        }

        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            return Add(new Tweener(target, duration, () => start = get(), p => set(lerp(start, end, p))));
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener t = DOTween.Add(new Tweener(null, delay, null, null));
            t.onComplete = callback;
            t.independent = ignoreTimeScale;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independent = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // The snapping argument is ignored here and the position always moves smoothly,
            // whereas DOTween with snapping set rounds each value to whole numbers.
            return DOTween.To(target, () => target.position, v => target.position = v, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion end = Quaternion.Euler(endValue);
            return DOTween.To(target, () => target.rotation, q => target.rotation = q, end, duration, Quaternion.Slerp);
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, Vector2.Lerp);
        }

        public static int DOKill(this Component target) { return DOTween.Kill(target); }
    }
}
