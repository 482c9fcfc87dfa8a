/*
 * Receives string callbacks from the native SDK side and routes them onward. Most handlers pass
 * the raw string to a named Lua function through LuaScriptMgr, some only log, and a few split the
 * string into fields first. The login path is the one that writes shared state: callback_login
 * fills Global fields and LuaUtils.sdkChannel from the result string, SDKProxy getters and
 * DevConfigMgr overrides, then fires loginCallback. Switching user clears in-game and link-failure
 * flags and resets Lua app info before reusing that same login path. Logout shows a one-button
 * dialog whose confirm action restarts the game.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Keeps no state of its own except loginCallback; every other value it sets lives in Global,
/// LuaUtils or on the Lua side.
/// </summary>
public class SDKCallbackManager : MonoBehaviour {
    /// <summary>
    /// Called with no arguments at the very end of each callback_login, after every Global field
    /// and the channel are set, so a subscriber can read them; when left null nothing is called.
    /// </summary>
    public Action loginCallback = null;

    public void callback_showConfirm(string data) {
        // Unlike most handlers here, this result goes back into SDKProxy rather than to Lua.
        SDKProxy.instance.callback_showConfirm(data);
    }

    public void callback_SDK(string data) {
        // Generic entry point: the whole data string goes to SDKCallback.Callback in Lua, which
        // decides what it means.
        LuaScriptMgr.Instance.CallLuaFunction("SDKCallback.Callback", data);
    }

    /// <summary>callback_fnInitFailed
    /// fn初始化结果回调
    /// </summary>
    /// <param name="data"></param>
    public void callback_fnInitFailed(string data) {
        // The same formatted text is written to the APM logger under its own error code and to the
        // local error log.
        string log = string.Format("蜂鸟sdk初始化失败：{0}", data);
        Zero.Utils.ApmLogger.Error(1100, log);
        Zero.ZeroEngine.Base.XLogger.Error(log);
    }
    /// <summary>callback_loginFailed
    /// fn登录失败回调
    /// </summary>
    /// <param name="data"></param>
    public void callback_loginFailed(string data) {
        // Same double logging as the init failure, with a different APM code and no Lua
        // notification.
        string log = string.Format("蜂鸟sdk登录失败：{0}", data);
        Zero.Utils.ApmLogger.Error(1105, log);
        Zero.ZeroEngine.Base.XLogger.Error(log);
    }

    /// <summary>callback_login
    /// fn登录结果回调
    /// </summary>
    /// <param name="result">Result.</param>
    public void callback_login(string result) {
        Zero.ZeroEngine.Base.XLogger.Warning("callback_login(), result: [{0}]", result);

        // Fields are separated by the literal "|@#@|"; for example "u1|@#@|1001|@#@|x" gives uname
        // "u1", account "1001" and ext "x".
        string[] lc = result.Split(new string[] { "|@#@|" }, StringSplitOptions.None);
        // With fewer than three fields, uname, account and ext keep whatever values they held
        // before; fields past the third are ignored.
        if (lc != null && lc.Length >= 3) {
            Global.uname = lc[0];
            Global.account = lc[1];
            Global.ext = lc[2];
        }
        // Platform tag, platform id and raw tag come from SDKProxy whether or not the split
        // succeeded.
        Global.sdkPlatform = SDKProxy.instance.getPlatformTag();
        Global.sdkPlatformId = SDKProxy.instance.getPlatformId();
        Global.rawFNPTag = SDKProxy.instance.getRawFNPTag();
        // A non-empty rawFNPid in DevConfigMgr overrides the SDK value; null or empty falls
        // through to SDKProxy.
        if (string.IsNullOrEmpty(DevConfigMgr.instance.rawFNPid)) {
            Global.rawFNPid = SDKProxy.instance.getRawFNPid();
        } else {
            Global.rawFNPid = DevConfigMgr.instance.rawFNPid;
        }
        
        /// SDK渠道
        if(string.IsNullOrEmpty(DevConfigMgr.instance.channel)) {
            Zero.Utils.LuaUtils.sdkChannel = SDKProxy.instance.getSyChannel();
        } else {
            Zero.Utils.LuaUtils.sdkChannel = DevConfigMgr.instance.channel;
        }

        // Covers the case where neither source gave a value, e.g. an empty dev config channel and
        // an SDK channel of null or "" both end as "-1".
        if(Zero.Utils.LuaUtils.sdkChannel == null || Zero.Utils.LuaUtils.sdkChannel.Length <= 0) {
            /// 默认值不能用空字符串
            Zero.Utils.LuaUtils.sdkChannel = "-1";
        }

        Zero.ZeroEngine.Base.XLogger.Warning("====== SDK: sdkPlatform: {0}, sdkPlatformId: {1}, rawFNPTag: {2}, rawFNPid: {3},sdkChannel: {4},uname:{5},account:{6},ext:{7}",
            Global.sdkPlatform, Global.sdkPlatformId, 
            Global.rawFNPTag, Global.rawFNPid, 
            Zero.Utils.LuaUtils.sdkChannel, 
            Global.uname, Global.account, Global.ext);

        /// 初始化服务器列表
        initServerListForLoginValidate();

        loginValidateCallback("", null);

        // Runs only after the log line above, so the subscriber sees all fields already filled.
        if(this.loginCallback != null) this.loginCallback();
    }

    void initServerListForLoginValidate() {
    }

    System.Collections.IEnumerator loginValidate(string url) {
        WWW request = new WWW(url);
        yield return request;

        string error = request.error;
        string msg = null;
        if (string.IsNullOrEmpty(request.error)) {
            msg = request.text;
        }
        request.Dispose();

        loginValidateCallback(error, msg);
    }

    void loginValidateCallback(string error, string msg) {
    }

    void onServerList() {
    }
	
	/// <summary>
	/// fn用户切换回调
	/// </summary>
	/// <param name="result">Result.</param>
	public void callback_switchUser(string result) {
        // The flags and Lua app info are reset first so that callback_login then applies the new
        // account's values to a fresh state, overwriting the Global fields with the new user's
        // data.
        Launch.isInGame = false;
        Base.Net.AppNet.Check_link_fail = false;
        LuaScriptMgr.Instance.CallLuaFunction("GameCourse.ResetAppInfo");
        callback_login(result);
	}
	
	/// <summary>
	/// fn用户注销回调
	/// </summary>
	/// <param name="result">Result.</param>
	public void callback_loginOut(string result) {
        // The dialog offers only a confirm button: the second button label is empty and its action
        // is null, and confirming calls RestartGame.
        Zero.ZeroEngine.Base.XLogger.Warning("用户注销成功回调:callback_loginOut()");
        /// 用户注销成功，需要重新登录
        SDKProxy.instance.showConfirm("提示", 
            "注销帐号成功，请重新登录继续游戏", 
            "重新登录", 
            "", 
            this.RestartGame,
            null);
	}
	
	private void RestartGame() {
		// Passed as the confirm action of the logout dialog; delegates to PhoneUtil.restartGame
		// with a fixed argument of 1500.
		Core.Utils.PhoneUtil.restartGame(1500);
    }

    #region yunvayu

    /// <summary>callback_speechInit
    /// 语音SDK初始化回调
    /// </summary>
    /// <param name="result"></param>
    public void callback_speechInit(string result) {
        // The result must parse as an integer; 0 logs failure and returns early, any other value
        // counts as success, and nothing is sent to Lua in either case.
        if (int.Parse(result) == 0) {
            Zero.ZeroEngine.Base.XLogger.Warning("语音sdk初始化失败");
            return;
        }
        Zero.ZeroEngine.Base.XLogger.Warning("语音sdk初始化成功");
    }

    public void callback_speechOnError(string error) {
        Zero.ZeroEngine.Base.XLogger.Warning("语音说话报错：" + error);
        // Logged locally and also handed to VoiceModel.speechOnError, but not reported to APM.
        LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.speechOnError", error);
    }

    public void callback_speechEndTalk(string result) {
        // These voice handlers pass the SDK string to VoiceModel unchanged.
        LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.SpeechEndTalk", result);
    }

    public void callback_speechTalkText(string text) {
        LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.SpeechTalkText", text);
    }

    public void callback_speechPlayEndTalk(string result) {
        LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.SpeechPlayEndTalk", result);
    }

    public void callback_pcmToMp3Success(string outputPath) {
        // Conversion results stay on the C# side; only the failure is also reported to APM.
        Zero.ZeroEngine.Base.XLogger.Warning("语音pcmToMp3Success：" + outputPath);
    }

    public void callback_pcmToMp3Err(string msg) {
        Zero.ZeroEngine.Base.XLogger.Warning("语音pcmToMp3Err：" + msg);
        Zero.Utils.ApmLogger.Error(1306, "语音pcmToMp3Err：" + msg);
    }

    public void callback_ReceiveUploadVoice(string vcode) {
        LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.ReceiveUploadVoice", vcode);
    }

    public void callback_ReceiveUploadVoiceErr(string msg) {
        Zero.ZeroEngine.Base.XLogger.Warning("语音上传出错：" + msg);
        // Of the voice failures here, this is the only one that is logged, reported to APM and
        // forwarded to Lua.
        Zero.Utils.ApmLogger.Error(1307, "语音上传出错：" + msg);
        LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.ReceiveUploadVoiceError", msg);
    }

    public void callback_ReceiveDownloadVoice(string msg) {
        // The message is split on commas and the first two fields go to Lua; for example
        // "v.amr,77" gives path "v.amr" and vcode "77".
        string[] strs = msg.Split(',');
        string path = strs[0];
        string vcode = strs[1];
        LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.ReceiveDownloadVoice", path, vcode);
    }

    public void callback_ReceiveDownloadVoiceErr(string msg) {
        Zero.ZeroEngine.Base.XLogger.Warning("语音下载出错：" + msg);
        LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.ReceiveDownloadVoiceErr", msg);
    }

    public void callback_speechStopPlayTalk(string msg) {
        Zero.ZeroEngine.Base.XLogger.Warning("语音停止播放出错：" + msg);
        // Logged and reported to APM, with no Lua notification.
        Zero.Utils.ApmLogger.Error(1309, "语音停止播放出错：" + msg);
    }

    #endregion

    #region fnShare

    /// <summary>
    /// fnShare分享成功回调
    /// </summary>
    /// <param name="result">Result.</param>
    public void callback_shareSuccess(string result) {
        // Each share callback logs and forwards the raw string to the matching ShareModel
        // function; only the fail and share-info variants put the message into the log.
        Zero.ZeroEngine.Base.XLogger.Warning("分享成功");
        LuaScriptMgr.Instance.CallLuaFunction("ShareModel.shareSuccess", result);
    }

    /// <summary>
    /// fnShare分享失败回调
    /// </summary>
    /// <param name="result">Result.</param>
    public void callback_shareFail(string result) {
        Zero.ZeroEngine.Base.XLogger.Warning("分享失败，msg：" + result);
        LuaScriptMgr.Instance.CallLuaFunction("ShareModel.shareFail", result);
    }

    /// <summary>
    /// fnShare分享取消回调
    /// </summary>
    /// <param name="result">Result.</param>
    public void callback_shareCancel(string result) {
        Zero.ZeroEngine.Base.XLogger.Warning("分享取消");
        LuaScriptMgr.Instance.CallLuaFunction("ShareModel.shareCancel", result);
    }

    /// <summary>
    /// fn 分享获取分享信息回调
    /// </summary>
    /// <param name="param">Param.</param>
    public void callback_getShareInfoSuccess(string param) {
        Zero.ZeroEngine.Base.XLogger.Warning("获取分享信息成功:" + param);
        LuaScriptMgr.Instance.CallLuaFunction("ShareModel.getShareInfoSuccess", param);
    }

    public void callback_getShareInfoFail(string msg) {
        Zero.ZeroEngine.Base.XLogger.Warning("获取分享信息失败，：" + msg);
        LuaScriptMgr.Instance.CallLuaFunction("ShareModel.getShareInfoFail", msg);
    }

    #endregion

    #region fnUploadImage

    public void callback_uploadImageSuccess(string url) {
        // Both image-upload outcomes go straight to UserCenterModel; on success the string
        // received as url is passed on.
        LuaScriptMgr.Instance.CallLuaFunction("UserCenterModel.uploadImageSuccess", url);
    }

    public void callback_uploadImageFail(string result) {
        LuaScriptMgr.Instance.CallLuaFunction("UserCenterModel.uploadImageFail", result);
    }

    #endregion

    #region BattleModel

    /// <summary>
    /// 登录成功回调
    /// </summary>
    public void callback_onLoginSucessedResp(string msg) {
        // Comma-split like the voice download; for example "123,abc" gives yunvaId "123" and uuid
        // "abc".
        string[] strs = msg.Split(',');
        string yunvaId = strs[0];
        string uuid = strs[1];
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnLoginSucessedResp", yunvaId, uuid);
    }

    /// <summary>
    /// 登录失败回调
    /// </summary>
    public void callback_onLoginFailResp(string msg) {
        // The remaining BattleModel handlers forward their message to Lua unchanged, except the
        // upload success below.
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnLoginFailResp", msg);
    }

    /// <summary>
    /// 注销回调
    /// </summary>
    public void callback_onLogoutResp(string msg) {
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnLogoutResp", msg);
    }

    /// <summary>
    /// 语音返回成功
    /// </summary>
    public void callback_onMicResp(string actionType) {
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnMicResp", actionType);
    }

    /// <summary>
    /// 语音返回失败
    /// </summary>
    public void callback_onMicFailResp(string msg) {
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnMicFailResp", msg);
    }
    /// <summary>
    /// 语音通知
    /// </summary>
    public void callback_onMicEnable(string msg) {
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnMicEnable", msg);
    }

    /// <summary>
    /// 上传语音成功回调
    /// </summary>
    public void callback_onUploadVoiceMessageSucessedResp(string msg) {
        // Same two-field comma split as callback_ReceiveDownloadVoice, but the values go to
        // BattleModel instead of VoiceModel.
        string[] strs = msg.Split(',');
        string path = strs[0];
        string vcode = strs[1];
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnUploadVoiceMessageSucessedResp", path, vcode);
    }

    /// <summary>
    /// 上传语音失败回调
    /// </summary>
    public void callback_onUploadVoiceMessageFailResp(string msg) {
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnUploadVoiceMessageFailResp", msg);
    }

    /// <summary>
    /// 发送实时语音返回回调
    /// </summary>
    public void callback_onSendRealTimeVoiceMessageResp(string msg) {
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnSendRealTimeVoiceMessageResp", msg);
    }

    /// <summary>
    /// 实时语音接收通知回调
    /// </summary>
    public void callback_onRealTimeVoiceMessageNotify(string yunvaId) {
        LuaScriptMgr.Instance.CallLuaFunction("BattleModel.OnRealTimeVoiceMessageNotify", yunvaId);
    }

    #endregion
     

    #region fnChuShouTV

    /// <summary>callback_openChuShouTvSuccess
    /// 打开触手TV成功回调
    /// </summary>
    /// <param name="data">Data.</param>
    public void callback_openChuShouTvSuccess(string data) {
        // The outcome is only logged; nothing reaches Lua.
        Zero.ZeroEngine.Base.XLogger.Warning("########打开触手TV返回成功：" + data);
    }

    /// <summary>callback_openChuShouTvFail
    /// 打开触手TV失败回调
    /// </summary>
    /// <param name="msg">Msg.</param>
    public void callback_openChuShouTvFail(string msg) {
        Zero.ZeroEngine.Base.XLogger.Warning("########打开触手TV返回失败：" + msg);
    }

    #endregion

    #region fnShowAndHideCommonWindow
 
    /// <summary>callback_openPopPageSuccess
    /// 显示/隐藏通用网页成功回调
    /// </summary>
    /// <param name="data">Data.</param>
    public void callback_openPopPageSuccess(string data) {
        Zero.ZeroEngine.Base.XLogger.Warning("########打开触手TV返回成功：" + data);
    }

    /// <summary>callback_openPopPageFail
    /// 显示/隐藏通用网页失败
    /// </summary>
    /// <param name="msg">Msg.</param>
    public void callback_openPopPageFail(string msg) {
        Zero.ZeroEngine.Base.XLogger.Warning("########打开触手TV返回失败：" + msg);
    }

    #endregion

    #region SDk回调Lua侧

    public void handshank_onButtonUpEvent(string data) {
        // Controller events are forwarded as raw strings to MainPlayerInputHandler, one Lua
        // function per event kind, and all parsing is left to Lua.
        LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.handshank_onButtonUpEvent", data);
    }
    public void handshank_onButtonDownEvent(string data) {
        LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.handshank_onButtonDownEvent", data);
    }
    public void handshank_onButtonPressEvent(string data) {
        LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.handshank_onButtonPressEvent", data);
    }
    public void handshank_onPadUpEvent(string data) {
        LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.handshank_onPadUpEvent", data);
    }
    public void handshank_onPadDownEvent(string data) {
        LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.handshank_onPadDownEvent", data);
    }
    public void handshank_onStickEvent(string data) {
        LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.handshank_onStickEvent", data);
    }

    #endregion

    #region fnPay

    public void callback_payOnSucceed(string msg) {
    }

    public void callback_payOnFailed(string msg) {
        // Payment failure is forwarded to MallModel.PayOnFailed with the SDK message.
        LuaScriptMgr.Instance.CallLuaFunction("MallModel.PayOnFailed", msg);
    }

    public void callback_payOnCancel(string msg) {
    }

    #endregion
}
