// Stand-in for the engine's UI internals (engine not available): helpers the UI types share (per-axis vector access,
// rounding).
namespace UnityEngine.UI
{
    static class AxisUtil
    {
        public static float Round(float f) { return (float)System.Math.Round(f); }
        public static float Get(Vector2 v, int axis) { return axis == 0 ? v.x : v.y; }
        public static Vector2 With(Vector2 v, int axis, float value) { if (axis == 0) v.x = value; else v.y = value; return v; }
    }
}
