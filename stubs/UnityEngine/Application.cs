// Stand-in for UnityEngine.Application (engine not available): the player's folders come from environment
// variables (UNITY_PERSISTENT_DATA_PATH, UNITY_TEMPORARY_CACHE_PATH, UNITY_STREAMING_ASSETS_PATH,
// UNITY_DATA_PATH, UNITY_RESOURCES_PATH), with folders beside the program as defaults; the platform from UNITY_PLATFORM.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback logCallbacks;
        public static event LogCallback logMessageReceived { add { logCallbacks += value; } remove { logCallbacks -= value; } }
        public static void RegisterLogCallback(LogCallback handler) { logCallbacks = handler; }
        internal static void RaiseLog(string text, string stack, LogType type) { logCallbacks?.Invoke(text, stack, type); }

        internal static string Folder(string variable, string fallback)
        {
            var path = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(path)) path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fallback);
            path = Path.GetFullPath(path).TrimEnd('/', '\\');
            Directory.CreateDirectory(path);
            return path;
        }

        public static string persistentDataPath { get { return Folder("UNITY_PERSISTENT_DATA_PATH", "persistent"); } }
        public static string temporaryCachePath { get { return Folder("UNITY_TEMPORARY_CACHE_PATH", "cache"); } }
        public static string streamingAssetsPath { get { return Folder("UNITY_STREAMING_ASSETS_PATH", "StreamingAssets"); } }
        internal static string resourcesPath { get { return Folder("UNITY_RESOURCES_PATH", "Resources"); } }

        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform p;
                return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM") ?? "", out p) ? p : RuntimePlatform.LinuxPlayer;
            }
        }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        /// <summary>
        /// internetReachability always reports a local-area connection here, unlike Unity, which
        /// reports the device's actual network state, including NotReachable.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>
        /// version is always "1.0" here, unlike Unity, which gives the version set for the built
        /// application.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static bool isQuitting { get; private set; }
        /// <summary>
        /// Quit only sets isQuitting and the program keeps running, unlike Unity, where Quit shuts
        /// the player down.
        /// </summary>
        public static void Quit() { isQuitting = true; }
    }
}
