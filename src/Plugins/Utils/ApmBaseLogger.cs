using UnityEngine;

namespace Plugins.Utils
{
    /// <summary>
    /// Error reports for APM: an error code and message with the game version, server, account and
    /// log time the subclass fills in. The report is written to the game's log.
    /// </summary>
    public class ApmBaseLogger
    {
        public static ApmBaseLogger instance
        {
            get { return _instance ?? (_instance = new ApmBaseLogger()); }
        }

        private static ApmBaseLogger _instance;

        public int log_time;
        public string game_version = "";
        public int server_id;
        public string uid = "";

        protected ApmBaseLogger()
        {
        }

        public void ApmError(int code, string msg)
        {
            Debug.LogWarning(string.Format("APM error {0}: {1} (version {2}, server {3}, uid {4}, log time {5})",
                code, msg, game_version, server_id, uid, log_time));
        }
    }
}
