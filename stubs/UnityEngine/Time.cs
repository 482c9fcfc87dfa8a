// Stand-in for UnityEngine.Time (engine not available): advanced by the frame loop.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // With no time scale in this stub, deltaTime always equals the unscaled step, as in
            // Unity at timeScale 1.
            deltaTime = dt;
            time += deltaTime;
            smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
        }

        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = smoothDeltaTime = 0f; }
    }
}
