// Replacement for DOTween (absent): Tween, Tweener and Sequence. A tween keeps its elapsed time over all its
// loops; each step renders that time (the loop's own time, mirrored on the way back of a Yoyo loop) through its
// ease onto its value, and calls back on completion. A Sequence plays its parts one after another on its own time.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object id;

        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;                  // -1: forever
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;
        internal bool relative;
        internal bool active = true, playing = true, backwards, complete, started;
        internal float elapsed;
        internal TweenCallback onComplete;
        internal Sequence parent;
        internal UnityEngine.Object target;      // the object a shortcut tween moves; null for DOTween.To

        internal Tween() { }

        internal abstract float Duration { get; }
        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : Duration * loops; } }

        // Reads the start value: on the first step, or at once for From, Restart and Kill(true).
        internal abstract void Startup();
        // Shows the tween at time t (0..Duration) of one loop.
        internal abstract void RenderAt(float t);

        internal bool TargetGone { get { return !ReferenceEquals(target, null) && target == null; } }

        internal void Render(float e)
        {
            float d = Duration, t;
            int loop;
            if (complete) { loop = loops < 0 ? 0 : loops - 1; t = d; }
            else if (d <= 0f) { loop = 0; t = 0f; }
            else { loop = (int)(e / d); t = e - loop * d; }
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) t = d - t;
            RenderAt(t);
        }

        internal void StepBy(float dt)
        {
            if (TargetGone) { KillNow(); return; }
            if (!started) Startup();
            if (backwards)
            {
                elapsed = Math.Max(0f, elapsed - dt);
                complete = false;
                Render(elapsed);
                if (elapsed <= 0f) playing = false;
                return;
            }
            elapsed += dt;
            if (elapsed >= FullDuration) { elapsed = FullDuration; complete = true; playing = false; }
            Render(elapsed);
            if (complete)
            {
                DOTween.Fire(onComplete);
                if (autoKill) KillNow();
            }
        }

        // Driven by the sequence that holds it: e is this tween's own elapsed time.
        internal void SetFromParent(float e)
        {
            if (!active || TargetGone) return;
            if (!started) Startup();
            bool wasComplete = complete;
            elapsed = e;
            complete = e >= FullDuration;
            Render(e);
            if (complete && !wasComplete) DOTween.Fire(onComplete);
        }

        internal void CompleteNow()
        {
            if (!started) Startup();
            elapsed = loops < 0 ? Duration : FullDuration;
            complete = true;
            playing = backwards = false;
            Render(elapsed);
            DOTween.Fire(onComplete);
            if (autoKill) KillNow();
        }

        internal void RestartNow()
        {
            if (!started) Startup();
            elapsed = 0f;
            complete = backwards = false;
            Render(0f);
            playing = true;
        }

        internal virtual void KillNow()
        {
            active = playing = false;
        }
    }

    public abstract class Tweener : Tween
    {
        internal bool from;
        internal Tweener() { }
    }

    // A tween of one value between a start read from the getter and an end value.
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> get;
        readonly DOSetter<T> set;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        readonly float duration;
        internal Func<T, T, T> shortWay;         // rotations: turns the end into the nearest equal angle
        T start, end;

        internal ValueTweener(DOGetter<T> get, DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.get = get; this.set = set; this.end = end; this.duration = Math.Max(0f, duration);
            this.lerp = lerp; this.add = add;
        }

        internal override float Duration { get { return duration; } }

        internal override void Startup()
        {
            started = true;
            start = get();
            if (relative) end = add(start, end);
            else if (shortWay != null) end = shortWay(start, end);
            if (from) { T s = start; start = end; end = s; }
        }

        internal override void RenderAt(float t)
        {
            float r = duration > 0f ? t / duration : (complete ? 1f : 0f);
            set(r >= 1f ? end : r <= 0f ? start : lerp(start, end, Eases.Evaluate(ease, r)));
        }
    }

    // DOTween.ToArray: legs from the start value through each point, each leg with its own duration and ease.
    internal sealed class PathTweener : Tweener
    {
        readonly DOGetter<Vector3> get;
        readonly DOSetter<Vector3> set;
        readonly Vector3[] points;
        readonly float[] durations;
        readonly float total;
        Vector3 start;

        internal PathTweener(DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3[] endValues, float[] durations)
        {
            this.get = get; this.set = set;
            int n = Math.Min(endValues.Length, durations.Length);
            points = new Vector3[n];
            this.durations = new float[n];
            for (int i = 0; i < n; i++)
            {
                points[i] = endValues[i];
                this.durations[i] = Math.Max(0f, durations[i]);
                total += this.durations[i];
            }
        }

        internal override float Duration { get { return total; } }

        internal override void Startup()
        {
            started = true;
            start = get();
            if (relative) for (int i = 0; i < points.Length; i++) points[i] += start;
        }

        internal override void RenderAt(float t)
        {
            if (points.Length == 0) return;
            Vector3 a = start;
            for (int i = 0; i < points.Length; i++)
            {
                float d = durations[i];
                bool last = i == points.Length - 1;
                if (t < d || last)
                {
                    float r = d > 0f ? Mathf.Clamp01(t / d) : 1f;
                    float v = Eases.Evaluate(ease, r);
                    set(r >= 1f ? points[i] : a + (points[i] - a) * v);
                    return;
                }
                t -= d;
                a = points[i];
            }
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> parts = new List<KeyValuePair<float, Tween>>();
        float duration, lastTime;

        internal Sequence() { }

        internal override float Duration { get { return duration; } }

        internal void AppendPart(Tween t)
        {
            if (t == null || !t.active || t.parent != null || ReferenceEquals(t, this)) return;
            t.parent = this;
            if (t.loops < 0) t.loops = 1;        // a part that never ends would hold the sequence for ever
            parts.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.FullDuration;
        }

        internal override void Startup() { started = true; }

        // Parts are shown in order going forward and in reverse order going back, so where two parts drive
        // the same value, the one that comes last in time wins. A part not yet reached is left alone.
        internal override void RenderAt(float t)
        {
            bool back = t < lastTime;
            lastTime = t;
            for (int k = 0; k < parts.Count; k++)
            {
                var p = parts[back ? parts.Count - 1 - k : k];
                if (t < p.Key && !p.Value.started) continue;
                p.Value.SetFromParent(Mathf.Clamp(t - p.Key, 0f, p.Value.FullDuration));
            }
        }

        internal override void KillNow()
        {
            base.KillNow();
            foreach (var p in parts) p.Value.KillNow();
        }
    }

    internal static class Eases
    {
        const float Overshoot = 1.70158f;

        internal static float Evaluate(Ease ease, float x)
        {
            switch (ease)
            {
                case Ease.InQuad:
                    return x * x;
                case Ease.OutBack:
                    x -= 1f;
                    return x * x * ((Overshoot + 1f) * x + Overshoot) + 1f;
                case Ease.InOutBack:
                    {
                        const float s = Overshoot * 1.525f;
                        x *= 2f;
                        if (x < 1f) return 0.5f * (x * x * ((s + 1f) * x - s));
                        x -= 2f;
                        return 0.5f * (x * x * ((s + 1f) * x + s) + 2f);
                    }
                default:
                    return x * (2f - x);         // OutQuad
            }
        }
    }
}
