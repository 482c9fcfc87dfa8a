// Stand-in for the engine's UI internals (engine not available): helpers the UI types share (per-axis vector access,
// anchors along an axis, the pointer as a fraction of a rect, rounding).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    static class AxisUtil
    {
        public static float Round(float f) { return (float)System.Math.Round(f); }
        public static float Get(Vector2 v, int axis) { return axis == 0 ? v.x : v.y; }
        public static Vector2 With(Vector2 v, int axis, float value) { if (axis == 0) v.x = value; else v.y = value; return v; }

        // Sets the anchors of rt along the axis to [min, max], the other axis to [0, 1].
        public static void Anchor(RectTransform rt, int axis, float min, float max)
        {
            if (rt == null) return;
            rt.anchorMin = With(new Vector2(0f, 0f), axis, min);
            rt.anchorMax = With(new Vector2(1f, 1f), axis, max);
        }

        // The pointer position along the axis as a 0..1 fraction of rt's rect.
        public static bool Fraction(RectTransform rt, PointerEventData e, int axis, float margin, out float fraction)
        {
            fraction = 0f;
            Vector2 local;
            if (rt == null || !RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, e.position, e.pressEventCamera, out local)) return false;
            var r = rt.rect;
            float size = Get(r.size, axis) - margin;
            if (size <= 0f) return false;
            fraction = Mathf.Clamp01((Get(local, axis) - Get(r.min, axis) - margin / 2f) / size);
            return true;
        }
    }
}
