// Replacement for DOTween (absent): the DOTween entry class (Init, To, ToArray, ToAxis, Sequence, Clear), the
// delegates, enums and the hidden updater. Every tween lives in one list; a hidden MonoBehaviour made on first
// use steps the playing ones by Time.deltaTime in its Update, on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Tweeners start with OutQuad; sequences run their own time linearly.
    public enum Ease { InQuad, OutQuad, OutBack, InOutBack }
    public enum LoopType { Restart, Yoyo }
    public enum AxisConstraint { X = 2, Y = 4, Z = 8 }
    public enum LogBehaviour { }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public static class DOVirtual { }

    public class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenRunner runner;

        sealed class Settings : IDOTweenInit
        {
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
            {
                int wanted = Math.Max(0, tweenersCapacity) + Math.Max(0, sequencesCapacity);
                if (tweens.Capacity < wanted) tweens.Capacity = wanted;
                return this;
            }
        }

        // Tweens are not pooled here, so a killed tween is never reused. Safe mode is always on: a tween whose
        // target was destroyed, or whose getter or setter throws, is killed instead of breaking the frame, and
        // an exception in a callback is logged.
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            EnsureRunner();
            return new Settings();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        // A virtual tween: the value runs from startValue to endValue whatever it was before.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var t = new ValueTweener<float>(() => startValue, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b);
            return Add(t);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new ValueTweener<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, LerpV3, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
        {
            return Add(new ValueTweener<Vector4>(getter, setter, endValue, duration,
                (a, b, t) => new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t),
                (a, b) => new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w)));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new ValueTweener<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));
        }

        public static Tweener To(DOGetter<Rect> getter, DOSetter<Rect> setter, Rect endValue, float duration)
        {
            return Add(new ValueTweener<Rect>(getter, setter, endValue, duration,
                (a, b, t) => new Rect(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.width + (b.width - a.width) * t, a.height + (b.height - a.height) * t),
                (a, b) => new Rect(a.x + b.x, a.y + b.y, a.width + b.width, a.height + b.height)));
        }

        // RectOffset is a class: the start is copied so a setter that writes into the same object cannot move it,
        // and each step hands the setter a new one with rounded sides.
        public static Tweener To(DOGetter<RectOffset> getter, DOSetter<RectOffset> setter, RectOffset endValue, float duration)
        {
            return Add(new ValueTweener<RectOffset>(() => { var r = getter(); return new RectOffset(r.left, r.right, r.top, r.bottom); },
                setter, endValue, duration,
                (a, b, t) => new RectOffset(LerpInt(a.left, b.left, t), LerpInt(a.right, b.right, t), LerpInt(a.top, b.top, t), LerpInt(a.bottom, b.bottom, t)),
                (a, b) => new RectOffset(a.left + b.left, a.right + b.right, a.top + b.top, a.bottom + b.bottom)));
        }

        // Text is typed out: the first characters of the end text replace those of the start text, and the
        // length runs from the start length to the end length. Relative appends the end text.
        public static Tweener To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration)
        {
            return Add(new ValueTweener<string>(getter, setter, endValue, duration, LerpText, (a, b) => (a ?? "") + b));
        }

        // The end value is in Euler degrees; each axis takes the short way round (at most 180 degrees).
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return Add(Rotation(null, getter, setter, endValue, duration));
        }

        // Through the points in order, one duration per point (the shorter array decides how many); the ease
        // applies to each leg.
        public static Tweener ToArray(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] endValues, float[] durations)
        {
            return Add(new PathTweener(getter, setter, endValues, durations));
        }

        // Only the chosen axis moves; the other components are read from the getter at each step.
        public static Tweener ToAxis(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float endValue, float duration, AxisConstraint axisConstraint = AxisConstraint.X)
        {
            return Add(AxisTween(null, getter, setter, axisConstraint, endValue, duration, false));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Kills every tween without completing it or calling back.
        public static void Clear(bool destroy = false)
        {
            foreach (var t in tweens.ToArray()) t.KillNow();
            tweens.Clear();
        }

        internal static ValueTweener<float> AxisTween(UnityEngine.Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            AxisConstraint axis, float endValue, float duration, bool snapping)
        {
            return new ValueTweener<float>(() => AxisOf(getter(), axis), v => setter(WithAxis(getter(), axis, snapping ? (float)Math.Round(v) : v)),
                endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b) { target = target };
        }

        internal static ValueTweener<Vector3> Rotation(UnityEngine.Object target, DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(() => getter().eulerAngles, v => setter(Quaternion.Euler(v)), endValue, duration, LerpV3, (a, b) => a + b)
            {
                target = target,
                shortWay = (s, e) => new Vector3(s.x + Turn(e.x - s.x), s.y + Turn(e.y - s.y), s.z + Turn(e.z - s.z)),
            };
        }

        internal static T Add<T>(T t) where T : Tween
        {
            EnsureRunner();
            tweens.Add(t);
            return t;
        }

        internal static void Step(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.parent != null || !t.playing) continue;
                try { t.StepBy(deltaTime); }
                catch (Exception e)
                {
                    t.KillNow();
                    Debug.LogWarning("DOTween: a tween was killed after an error (safe mode): " + e.Message);
                }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); } catch (Exception e) { Debug.LogException(e); }
        }

        // The updater went with its scene (or was destroyed): the tweens it drove go with it.
        internal static void RunnerDestroyed(DOTweenRunner r)
        {
            if (!ReferenceEquals(r, runner)) return;
            runner = null;
            foreach (var t in tweens.ToArray()) t.KillNow();
            tweens.Clear();
        }

        static void EnsureRunner()
        {
            if (runner != null) return;
            var go = new GameObject("[DOTween]");
            go.hideFlags = HideFlags.HideInHierarchy;
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenRunner>();
        }

        static Vector3 LerpV3(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        static int LerpInt(int a, int b, float t) { return (int)Math.Round(a + (b - a) * t); }

        static float Turn(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            else if (d < -180f) d += 360f;
            return d;
        }

        static string LerpText(string a, string b, float t)
        {
            a = a ?? ""; b = b ?? "";
            t = Mathf.Clamp01(t);
            int n = (int)Math.Round(b.Length * t);
            int len = (int)Math.Round(a.Length + (b.Length - a.Length) * t);
            string head = b.Substring(0, n);
            return len > n && a.Length > n ? head + a.Substring(n, Math.Min(len, a.Length) - n) : head;
        }

        static float AxisOf(Vector3 v, AxisConstraint axis)
        {
            return axis == AxisConstraint.Y ? v.y : axis == AxisConstraint.Z ? v.z : v.x;
        }

        static Vector3 WithAxis(Vector3 v, AxisConstraint axis, float value)
        {
            if (axis == AxisConstraint.Y) v.y = value;
            else if (axis == AxisConstraint.Z) v.z = value;
            else v.x = value;
            return v;
        }
    }

    internal sealed class DOTweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
        void OnDestroy() { DOTween.RunnerDestroyed(this); }
    }
}
