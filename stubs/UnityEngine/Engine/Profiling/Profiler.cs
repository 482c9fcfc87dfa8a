// Stand-in for UnityEngine.Profiling.Profiler (engine not available): samples are not recorded
// (BeginSample/EndSample do nothing); the memory figures are this process's real ones.
using System.Diagnostics;

namespace UnityEngine.Profiling
{
    /// <summary>
    /// Memory readings here are estimates taken from the process and the garbage collector, not
    /// from Unity's allocators: heap size is half the private memory but never below the managed
    /// figure, and readings are clamped to the uint range.
    /// </summary>
    public sealed class Profiler
    {
        static uint tempAllocator = 256 * 1024;

        public static bool supported { get { return UnityEngine.Debug.isDebugBuild; } }
        public static string logFile { get; set; } = "";
        public static bool enableBinaryLog { get; set; }
        public static bool enabled { get; set; }
        public static uint usedHeapSize { get { return GetTotalAllocatedMemory(); } }

        public static void BeginSample(string name) { }
        public static void BeginSample(string name, Object targetObject) { }
        public static void EndSample() { }

        static uint Clamp(long v) { return v < 0 ? 0u : v > uint.MaxValue ? uint.MaxValue : (uint)v; }

        public static uint GetMonoUsedSize() { return Clamp(System.GC.GetTotalMemory(false)); }
        public static uint GetMonoHeapSize()
        {
            using (var p = Process.GetCurrentProcess()) return System.Math.Max(GetMonoUsedSize(), Clamp(p.PrivateMemorySize64 / 2));
        }
        public static uint GetTotalAllocatedMemory() { using (var p = Process.GetCurrentProcess()) return Clamp(p.WorkingSet64); }
        public static uint GetTotalReservedMemory() { using (var p = Process.GetCurrentProcess()) return System.Math.Max(GetTotalAllocatedMemory(), Clamp(p.PrivateMemorySize64)); }
        public static uint GetTotalUnusedReservedMemory() { return GetTotalReservedMemory() - System.Math.Min(GetTotalReservedMemory(), GetTotalAllocatedMemory()); }
        public static bool SetTempAllocatorRequestedSize(uint size) { tempAllocator = size; return true; }
        public static uint GetTempAllocatorSize() { return tempAllocator; }

        // An estimate of the memory an object holds: pixels for textures, samples for clips, bytes for text.
        public static int GetRuntimeMemorySize(Object o)
        {
            if (o is Texture2D) return ((Texture2D)o).width * ((Texture2D)o).height * 4;
            if (o is Texture) return ((Texture)o).width * ((Texture)o).height * 4;
            if (o is AudioClip) return ((AudioClip)o).samples * ((AudioClip)o).channels * 2;
            if (o is TextAsset) return ((TextAsset)o).bytes.Length;
            return o == null ? 0 : 64;
        }
    }
}
