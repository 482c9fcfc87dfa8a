/*
 * Appends each log line to log/xlogger.txt under the persistent data path and, when asked, echoes
 * it to Unity's console, picking the warning or error call by level. Both WriteLog and Release
 * lock the instance, so a line is never written to a closed writer. After Release, file output is
 * dropped but console output goes on.
 */
using System;
using System.IO;
using UnityEngine;

namespace Zero.ZeroEngine.Base
{
    /// <summary>
    /// Where XLogger's lines go: Unity's console (with XLogger's prefix, so that its log callback skips
    /// them) and a log file under the persistent data path.
    /// </summary>
    public class LogWriter
    {
        private StreamWriter _writer;

        public LogWriter()
        {
            string dir = Path.Combine(Application.persistentDataPath, "log");
            Directory.CreateDirectory(dir);
            _writer = new StreamWriter(Path.Combine(dir, "xlogger.txt"), true);
            // AutoFlush sends each line to disk at once, so lines written before a crash are kept.
            _writer.AutoFlush = true;
        }

        public void WriteLog(string msg, LogLevel level, bool writeEditorLog)
        {
            lock (this)
            {
                if (_writer != null)
                {
                    _writer.WriteLine(msg);
                }
            }

            if (!writeEditorLog)
            {
                return;
            }

            string editorMsg = XLogger.LOGGER_PREFIX + msg;
            switch (level)
            {
                case LogLevel.WARNING:
                    UnityEngine.Debug.LogWarning(editorMsg);
                    break;
                case LogLevel.ERROR:
                case LogLevel.EXCEPT:
                case LogLevel.CRITICAL:
                    UnityEngine.Debug.LogError(editorMsg);
                    break;
                // DEBUG, INFO and any combined flag value such as ERROR|WARNING match no case and
                // land here.
                default:
                    UnityEngine.Debug.Log(editorMsg);
                    break;
            }
        }

        public void Release()
        {
            lock (this)
            {
                if (_writer != null)
                {
                    _writer.Close();
                    _writer = null;
                }
            }
        }
    }
}
