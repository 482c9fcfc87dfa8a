// Replacement for DOTween (absent): the extension methods the game calls: settings (SetEase, SetRelative, From,
// SetAutoKill, SetLoops, OnComplete, Sequence.Append), control (Play, Pause, Restart, PlayForward, PlayBackwards,
// Kill, IsActive, IsPlaying, IsComplete) and the Transform shortcuts (DOMove, DOMoveX/Y, DOLocalMoveX/Y, DORotate,
// DOLocalRotate, DOScale). Settings take effect when the tween starts, on its first step.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active) t.ease = ease;
            return t;
        }

        // The end value is added to the start value.
        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.started) t.relative = true;
            return t;
        }

        // The tween runs from its end value back to the current one, and jumps to the end value at once.
        public static T From<T>(this T t) where T : Tweener
        {
            if (t == null || !t.active || t.started) return t;
            t.from = true;
            t.Startup();
            t.Render(0f);
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null && t.active) t.autoKill = autoKillOnCompletion;
            return t;
        }

        // loops: how many times it plays (-1: for ever); Yoyo plays every second loop backwards.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || !t.active || t.started) return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }

        // The tween is taken out of the updater and played by the sequence after what is already in it.
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && s.active && !s.started) s.AppendPart(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.parent == null && (t.backwards ? t.elapsed > 0f : !t.complete)) t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.parent == null) t.playing = false;
            return t;
        }

        // There is no delay to set here, so includeDelay changes nothing.
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t != null && t.active && t.parent == null) t.RestartNow();
        }

        public static void PlayForward(this Tween t)
        {
            if (t == null || !t.active || t.parent != null) return;
            t.backwards = false;
            if (!t.complete) t.playing = true;
        }

        // Plays back to the start and stops there.
        public static void PlayBackwards(this Tween t)
        {
            if (t == null || !t.active || t.parent != null) return;
            t.backwards = true;
            if (t.elapsed > 0f) { t.complete = false; t.playing = true; }
        }

        // complete: first jumps to the end and calls OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete && !t.complete && t.parent == null) t.CompleteNow();
            t.KillNow();
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
        public static bool IsPlaying(this Tween t) { return t != null && t.active && t.playing; }
        public static bool IsComplete(this Tween t) { return t != null && t.active && t.complete; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Vector3>(() => target.position, v => target.position = v, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b) { target = target });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(DOTween.AxisTween(target, () => target.position, v => target.position = v, AxisConstraint.X, endValue, duration, snapping));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(DOTween.AxisTween(target, () => target.position, v => target.position = v, AxisConstraint.Y, endValue, duration, snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(DOTween.AxisTween(target, () => target.localPosition, v => target.localPosition = v, AxisConstraint.X, endValue, duration, snapping));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(DOTween.AxisTween(target, () => target.localPosition, v => target.localPosition = v, AxisConstraint.Y, endValue, duration, snapping));
        }

        // Euler degrees, each axis the short way round.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(DOTween.Rotation(target, () => target.rotation, q => target.rotation = q, endValue, duration));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(DOTween.Rotation(target, () => target.localRotation, q => target.localRotation = q, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Vector3>(() => target.localScale, v => target.localScale = v, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b) { target = target });
        }
    }
}
