using UnityEngine;

namespace MELRAVO.Game.Utils
{
    /// <summary>
    /// Conversions of the server protocol's numbers: positions are fixed-point, 1/10000 of a world
    /// unit on the XZ plane, like the other numbers the server and Lua exchange; directions are
    /// whole degrees clockwise from +Z.
    /// </summary>
    public class ProtoUtils
    {
        private const float Scale = 10000f;

        public static Vector3 ToVec3(int x, int z)
        {
            return new Vector3(x / Scale, 0f, z / Scale);
        }

        public static int Dir2Angle(Vector3 dir)
        {
            int angle = Mathf.RoundToInt(Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg);
            return angle < 0 ? angle + 360 : angle;
        }

        public static Vector3 Angle2Dir(int degree)
        {
            float rad = degree * Mathf.Deg2Rad;
            return new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad));
        }

        /// <summary>
        /// How hard a move is pushed: the direction's length on the XZ plane, at most 1.
        /// </summary>
        public static float Dir2Power(Vector3 dir)
        {
            return Mathf.Min(1f, Mathf.Sqrt(dir.x * dir.x + dir.z * dir.z));
        }
    }
}
