// Stand-in for UnityEngine.Debug (engine not available): logs to the console and to Application's log callbacks.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// Always true here, unlike Unity, where it is false in release builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(LogType type, object message, string stack = "")
        {
            string text = message == null ? "Null" : message.ToString();
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine("[" + type + "] " + text);
            Application.RaiseLog(text, stack, type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
