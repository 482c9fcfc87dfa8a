/*
 * Routes log messages by level to registered callbacks and a LogWriter, and also takes in Unity's
 * own log output. Each public level method checks its bit in currentLogLevels, formats the
 * message, then adds the caller's name or appends a stack trace when stacks are shown, and passes
 * the text to Log. Log drops a message identical to one of the last ten, runs the callbacks, then
 * timestamps the text for the writer. Unity messages enter through ProcessExceptionReport, which
 * maps Unity log types to levels and forwards them with writeEditorLog false.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zero.ZeroEngine.Base
{
    /// <summary>
    /// 日志类
    /// 将日志输出到Unity Console、文件中或者输出到自定义对象中
    /// </summary>
    public class XLogger
    {
        //设置XLogger的输出格式
        public static string LOGGER_PREFIX = "[`Logger`]";

        public delegate void LogMsgCallBack(string msg, LogLevel level);

        /// <summary>
        /// The levels are bit flags, all six on by default; clearing one silences it, e.g.
        /// currentLogLevels &amp;= ~LogLevel.DEBUG stops Debug, Test and ArrayDebug.
        /// </summary>
        public static LogLevel currentLogLevels = LogLevel.DEBUG 
                                                | LogLevel.INFO 
                                                | LogLevel.WARNING 
                                                | LogLevel.ERROR 
                                                | LogLevel.EXCEPT
                                                | LogLevel.CRITICAL ;

        static LogMsgCallBack _logMsgCallback = null;
        private static LogWriter _logWriter = null;

        //调试过滤标识
        static string _debugFilterStr = string.Empty;
        /// <summary>
        /// When false, level methods skip both the caller prefix and the appended stack trace.
        /// </summary>
        private static bool _isShowStack = true;
        private static uint _index = 0;

        //缓存日志队列
        private static int MAX_CACHE_QUEUE_NUM = 10;
        /// <summary>
        /// Holds the last MAX_CACHE_QUEUE_NUM messages passed to Log, oldest first, for
        /// HashString's duplicate check.
        /// </summary>
        private static Queue<string> hashqueue = new Queue<string>();


        /// <summary>
        /// Runs once before XLogger is first used; from then on Unity's log messages also flow into
        /// ProcessExceptionReport.
        /// </summary>
        static XLogger()
        {
            _logWriter = new LogWriter();
            //监听Unity的日志或其他工程导出的日志
            Application.RegisterLogCallback(ProcessExceptionReport);             
        }

        public static void SetShowStackState(bool showStack)
        {
            _isShowStack = showStack;
        }

#region 处理Unity导出的日志

        //添加监听Unity的日志或其他工程导出的日志
        public static void ProcessExceptionReport(string message, string stackTrace, LogType type)
        {
            // Only messages that begin with LOGGER_PREFIX are ignored; the prefix appearing later
            // in the text (index above 0) does not stop a message.
            int index = message.IndexOf(LOGGER_PREFIX);
            if (index == 0)
            {
                return;
            }

            LogLevel level = LogLevel.DEBUG;
            switch (type)
            {
                // Unity asserts are treated as DEBUG, so they disappear when the DEBUG bit is
                // cleared.
                case LogType.Assert:
                    level = LogLevel.DEBUG;
                    break;
                case LogType.Log:
                    level = LogLevel.INFO;
                    break;
                case LogType.Warning:
                    level = LogLevel.WARNING;
                    break;
                case LogType.Error:
                    level = LogLevel.ERROR;
                    break;
                case LogType.Exception:
                    level = LogLevel.EXCEPT;
                    break;
            }

            // True only when this level's bit is set; the same test guards every public level
            // method.
            if (level == (currentLogLevels & level))
            {
                if (level == LogLevel.EXCEPT)
                {
                    // Exceptions also go to the SDK as one "&"-joined string of command, message
                    // and stack trace, before local logging.
                    SDKProxy.instance.sdkCall("reportException&" + message + "&" + stackTrace);
                }

                XLogger.Log(" [SYS_" + level + "]: " + message + '\n' + stackTrace, level, false);
            }
        }

#endregion

        public static void Release()
        {
            _logWriter.Release();
        }

        public static void RegisterLogMsgCallBack(LogMsgCallBack lmCB)
        {
            if (null == _logMsgCallback)
            {
                _logMsgCallback = lmCB;
            }
            else
            {
                // A delegate equal to one already registered is ignored, so registering the same
                // method twice does not double its output.
                Delegate[] delegateList = _logMsgCallback.GetInvocationList();

                foreach (var delegateF in delegateList)
                {
                    if (delegateF.Equals(lmCB))
                    {
                        return;
                    }
                }

                _logMsgCallback += lmCB;
            }
        }

        public static void UnRegisterLogMsgCallBack(LogMsgCallBack lmCB)
        {
            if (null != _logMsgCallback)
            {
                // Removing a callback that was never added leaves the list unchanged.
                _logMsgCallback -= lmCB;
            }
        }

        /// <summary>
        /// Logs only when comparison is false, and does so through Debug, so a non-empty debug
        /// filter also silences it.
        /// </summary>
        public static void Test(bool comparison, object message = null, params object[] argv)
        {
            if (comparison)
            {
                return;
            }

            if (LogLevel.DEBUG == (currentLogLevels & LogLevel.DEBUG))
            {
                string debugMessage ="";
                if (message != null)
                {
                    debugMessage = LoggerStringFormat(message.ToString(), argv);
                }
                else
                {
                    debugMessage = "comparison not pass!!";
                }
                XLogger.Debug("Test " + debugMessage + " #");
            }
        }

        /// <summary>
        /// Goes through Error when comparison is false, so the output gets a full stack trace when
        /// stacks are shown.
        /// </summary>
        public static void Assert(bool comparison, object message = null, params object[] argv)
        {
            if (comparison)
            {
                return;
            }

            if (LogLevel.ERROR == (currentLogLevels & LogLevel.ERROR))
            {
                string assertMsg ="";
                if (message!=null)
                {
                    assertMsg = LoggerStringFormat(message.ToString(), argv);                
                }
                else
                {
                    assertMsg = "comparison not pass!!"; 
                }
                XLogger.Error("Assert " + assertMsg + " #");
            }
        }

        public static void Debug(object message, params object[] argv)
        {
            // Any non-empty filter silences this overload entirely.
            if (_debugFilterStr != "")
            {
                return;
            }

            if (LogLevel.DEBUG == (currentLogLevels & LogLevel.DEBUG))
            {
                string debugMessage = LoggerStringFormat(message.ToString(), argv);
                // _index grows with each message here, so repeated identical debug lines still
                // differ and get past HashString's duplicate check.
                XLogger.Log(" [DEBUG]: " + (_isShowStack ? GetStackInfo() : "") + debugMessage + " Index = " + _index++, LogLevel.DEBUG);
            }
        }

        /// <summary>
        /// 按调试过滤标识输出调试日志
        /// </summary>
        /// <param name="filter">调试过滤标识</param>
        /// <param name="message">日志信息</param>
        public static void Debug(string filter, object message, params object[] argv)
        {
            // An empty filter lets every message through; otherwise only an exact match prints,
            // e.g. with the filter "A", Debug("A", ...) prints and Debug("B", ...) does not.
            if ((_debugFilterStr != "") && (_debugFilterStr != filter))
            {
                return;
            }

            if (LogLevel.DEBUG == (currentLogLevels & LogLevel.DEBUG))
            {
                string debugMessage = LoggerStringFormat(message.ToString(), argv);
                XLogger.Log(" [DEBUG]: " + (_isShowStack ? GetStackInfo() : "") + debugMessage, LogLevel.DEBUG);
            }
        }

        /// <summary>
        ///  输出数组中的内容，效果等同于print(string .Join (", ", value));
        /// </summary>
        /// <param name="values"></param>
        public static void ArrayDebug(params object[] values)
        {
            if (LogLevel.DEBUG == (currentLogLevels & LogLevel.DEBUG))
            {
                string debugMessage = "Array: ";

                for (int i = 0; i < values.Length; i++)
                {
                    // Joins values with ", "; e.g. (1, "a", null) yields "Array: 1, a, " since
                    // null concatenates as empty text.
                    debugMessage += values[i] + (i < (values.Length - 1) ? ", " : "");
                }

                XLogger.Log(" [DEBUG]: " + debugMessage, LogLevel.DEBUG);
            }
        }

        public static void Info(object message, params object[] argv)
        {
            if (LogLevel.INFO == (currentLogLevels & LogLevel.INFO))
            {
                string warningMessage = LoggerStringFormat(message.ToString(), argv);
                XLogger.Log(" [INFO]: " + (_isShowStack ? GetStackInfo() : "") + warningMessage, LogLevel.INFO);
            }
        }

        public static void Warning(object message, params object[] argv)
        {
            if (LogLevel.WARNING == (currentLogLevels & LogLevel.WARNING))
            {
                string warningMessage = LoggerStringFormat(message.ToString(), argv);
                XLogger.Log(" [WARNING]: " + (_isShowStack ? GetStackInfo() : "") + warningMessage, LogLevel.WARNING);
            }
        }

        public static void Error(object message, params object[] argv)
        {
            if (LogLevel.ERROR == (currentLogLevels & LogLevel.ERROR))
            {
                string errorMessage = LoggerStringFormat(message.ToString(), argv);
                // Error, Critical and Except append the whole call stack after the message, while
                // Debug, Info and Warning only prefix the immediate caller.
                XLogger.Log(" [ERROR]: " + errorMessage + '\n' + (_isShowStack ? GetStacksInfo() : ""), LogLevel.ERROR);
            }
        }

        public static void Critical(object message, params object[] argv)
        {
            if (LogLevel.CRITICAL == (currentLogLevels & LogLevel.CRITICAL))
            {
                string criticalMessage = LoggerStringFormat(message.ToString(), argv);
                XLogger.Log(" [CRITICAL]: " + criticalMessage + '\n' + (_isShowStack ? GetStacksInfo() : ""), LogLevel.CRITICAL);
            }
        }

        public static void Except(object message, params object[] argv)
        {
            if (LogLevel.EXCEPT == (currentLogLevels & LogLevel.EXCEPT))
            {
                string exceptMessage = LoggerStringFormat(message.ToString(), argv);
                XLogger.Log(" [EXCEPT]: " + exceptMessage + '\n' + (_isShowStack ? GetStacksInfo() : ""), LogLevel.EXCEPT);
            }
        }

        /// <summary>
        /// A format string that does not match argv gives the exception text as the log message
        /// instead of throwing; e.g. "{1}" with one argument logs a FormatException description.
        /// </summary>
        private static string LoggerStringFormat(System.Object message, params System.Object[] argv)
        {
            string outMsg = "logMsg";
            try
            {
                // Without arguments no formatting happens, so braces in the message are kept as
                // written.
                if (0 == argv.Length)
                {
                    outMsg = message.ToString();
                }
                else
                {
                    outMsg = string.Format(message.ToString(), argv);
                }
            }
            catch (System.Exception e)
            {
                outMsg = e.ToString();
            }

            return outMsg;
        }

        private static string GetStacksInfo()
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);  //Create a new StackTrace.
            System.Diagnostics.StackFrame[] sf = st.GetFrames();  //Get the StackTrace's frames

            // Starts at frame 2 to skip this method and the level method that called it, so the
            // first line is that method's caller.
            for (int i = 2; i < sf.Length; i++)
            {
                strBuilder.AppendLine(sf[i].ToString());
            }

            return strBuilder.ToString();
        }

        private static string GetStackInfo()
        {
            StackTrace st = new StackTrace(true);  //Create a new StackTrace.

            // Frame 0 is GetStackInfo and frame 1 the level method, so frame 2 is its caller; with
            // fewer frames the placeholder "StackInfo" is returned.
            if (st.FrameCount > 2)
            {
                StackFrame sf = st.GetFrame(2);
                MethodBase mb = sf.GetMethod();

                return string.Format("{0}.{1}(): ", mb.ReflectedType.Name, mb.Name);
            }

            return "StackInfo";
        }

        private static void Log(string message, LogLevel level, bool writeEditorLog = true)
        {
            // Repeats are dropped before callbacks or the writer see them; the timestamp is added
            // afterwards, so it never makes a message unique.
            if (HashString(message))
            {
                return;
            }

            if (null != _logMsgCallback)
            {
                _logMsgCallback(message, level);
            }

            // Local time to the millisecond, joined directly to the message, which starts with a
            // space.
            string outMsg = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + message;

            _logWriter.WriteLog(outMsg, level, writeEditorLog);
        }

        /// <summary>
        /// Returns true when str equals one of the stored messages; otherwise stores it and trims
        /// the oldest so at most ten remain. The same error logged twice in a row prints once, but
        /// prints again after ten different messages.
        /// </summary>
        private static bool HashString(string str)
        {
            bool result = false;
            lock (hashqueue)
            {
                if (hashqueue.Contains(str))
                {
                    result = true;
                }
                else
                {
                    hashqueue.Enqueue(str);

                    while (hashqueue.Count > MAX_CACHE_QUEUE_NUM)
                    {
                        hashqueue.Dequeue();
                    }
                }
            }
            return result;
        }
    }
}
