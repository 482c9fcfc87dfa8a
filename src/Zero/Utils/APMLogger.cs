/*
 * Reports coded errors through one shared ApmLogger. Error fills in version, server id, optional
 * log time and account, then passes the code and message to the base class's ApmError.
 */
using Plugins.Utils;

namespace Zero.Utils
{
    /// <summary>
    /// APM日志上报器
    /// </summary>
    public class ApmLogger : ApmBaseLogger
    {
        static ApmLogger _instance;

        /// <summary>
        /// Created on first access and reused by every later call.
        /// </summary>
        public static new ApmLogger instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ApmLogger();
                return _instance;
            }
        }

        private ApmLogger() : base()
        {

        }

        /// <summary>
        /// 记录错误并上报，原始日志路径当前读取应路径
        /// </summary>
        /// <param name="_code">User类错误码</param>
        /// <param name="_msg">日志内容※注意不要出现隐私内容※</param>
        public static void Error(int _code, string _msg)
        {
            // Reset on each report so that a two-field Lua reply leaves log_time at 0 instead of
            // an earlier call's value.
            instance.log_time = 0;
            string _pubParam = "(Empty ver. and servID)";

            // When Lua has not started, game_version and server_id keep whatever the instance
            // already held.
            if (LuaScriptMgr.isRunStart)
            {
                // The reply is split on "|"; for example "a|7|30" sets game_version "a", server_id
                // 7 and log_time 30.
                _pubParam = LuaScriptMgr.Instance.CallLuaFunction("GameConfig.GetApmLogInfo")[0] as string;

                string[] _param = _pubParam.Split(new string[] { "|" }, System.StringSplitOptions.None);

                if (_param != null && _param.Length >= 2)
                {
                    //设置版本号和服务器id
                    instance.game_version = _param[0];
                    // int.Parse throws on a non-numeric field, which ends Error before ApmError is
                    // reached.
                    instance.server_id = int.Parse(_param[1]);
                    if (_param.Length >= 3)
                    {
                        instance.log_time = int.Parse(_param[2]);
                    }
                }
                else
                {
                    Zero.ZeroEngine.Base.XLogger.Error("Apm Error:获取不到游戏版本号和服务器id");
                }
            }
            //设置账户
            instance.uid = Global.account;
            //调用上报
            instance.ApmError(_code, _msg);
        }
    }
}
