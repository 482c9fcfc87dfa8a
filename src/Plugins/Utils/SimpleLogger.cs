using UnityEngine;

namespace Plugins.Utils
{
    /// <summary>
    /// Formatted log lines for plug-in code that does not reach the game's logger.
    /// </summary>
    public class SimpleLogger
    {
        private static readonly SimpleLogger _instance = new SimpleLogger();

        public static SimpleLogger instance
        {
            get { return _instance; }
        }

        private SimpleLogger()
        {
        }

        public void Info(string format, params object[] args)
        {
            Debug.Log(string.Format(format, args));
        }

        public void Error(string format, params object[] args)
        {
            Debug.LogError(string.Format(format, args));
        }
    }
}
