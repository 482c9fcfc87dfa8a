// Stand-in for UnityEngine.Random (engine not available): real math for the members the game code calls.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_Rng = new System.Random();

        // Integer in [min, max): max is excluded; min when max == min. With max < min the
        // range is mirrored to (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            lock (s_Rng)
            {
                return min < max ? s_Rng.Next(min, max) : min - s_Rng.Next(0, min - max);
            }
        }

        // Float in [min, max], both ends included (24-bit steps), in either argument order.
        public static float Range(float min, float max)
        {
            int n;
            lock (s_Rng) n = s_Rng.Next(0, (1 << 24) + 1);
            float t = n / (float)(1 << 24);
            return min + (max - min) * t;
        }
    }
}
