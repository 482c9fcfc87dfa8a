namespace Plugins.Utils
{
    /// <summary>
    /// APM reports that carry no game context: for the start, before Lua runs.
    /// </summary>
    public class ApmSimpleLogger : ApmBaseLogger
    {
        public static new ApmSimpleLogger instance
        {
            get { return _instance ?? (_instance = new ApmSimpleLogger()); }
        }

        private static ApmSimpleLogger _instance;

        private ApmSimpleLogger()
        {
        }

        public static void Error(int code, string msg)
        {
            instance.ApmError(code, msg);
        }
    }
}
