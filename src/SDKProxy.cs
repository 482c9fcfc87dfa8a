// Own class: the game's facade of the native platform SDK (login, pay, share, voice, logs...). Device
// builds use SDKAndroidProxy/SDKIosProxy; this base class is the stand-in for the absent native SDK
// (editor/desktop mode): it answers through the same UnitySendMessage contract, never reports a purchase
// as paid, and logs what a device would have shown.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Every public call first offers itself to CallNative or AskNative, which the platform subclasses
/// override. When those return false, the method does its local work instead: a log line, a fixed
/// value, in-memory state or an immediate SendToGame answer. Callers therefore see the same calls
/// and callbacks with or without a native SDK.
/// </summary>
public class SDKProxy
{
    public delegate void callback();

    /// <summary>
    /// Built once by Create during static initialization, so the platform is chosen once and every
    /// caller shares this one object and its fields.
    /// </summary>
    public static readonly SDKProxy instance = Create();

    /// <summary>
    /// Set true only by Create's default branch; the Android and iOS subclasses leave it false.
    /// </summary>
    public bool editorMode;

    private const string EditorTag = "editor";
    /// <summary>
    /// Joins the fields of a login answer; whatever handles callback_login must split on exactly
    /// this text.
    /// </summary>
    private const string LoginSeparator = "|@#@|";

    /// <summary>
    /// SendToGame looks up this name for every answer; it stays Main Camera until
    /// setDefaultCallbackGameObj renames it.
    /// </summary>
    private string callbackGameObj = "Main Camera";
    /// <summary>
    /// Only stored for isSDKEnabled and SetSDKEnabled; the calls in this class run whatever its
    /// value.
    /// </summary>
    private bool sdkEnabled = true;
    /// <summary>
    /// Local copies used when no native SDK takes the call: the pause flag, the clipboard text, the
    /// log file path and whether that file is written.
    /// </summary>
    private bool pausePlayAudio;
    private string clipboard = "";
    private string sdkLogPath;
    private bool sdkLogOpen;
    /// <summary>
    /// The pending confirm's handlers, kept between showConfirm and callback_showConfirm.
    /// </summary>
    private callback confirmOk;
    private callback confirmCancel;

    private static SDKProxy Create()
    {
        // Android and iPhone get their subclasses; every other platform, editor and desktop
        // included, gets this base class with editorMode on.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return new SDKAndroidProxy();
            case RuntimePlatform.IPhonePlayer:
                return new SDKIosProxy();
            default:
                return new SDKProxy { editorMode = true };
        }
    }

    public virtual string platformName
    {
        get { return EditorTag; }
    }

    /// <summary>
    /// Hands a call to the native SDK. Returns false when there is none (as here), and the caller
    /// then does the stand-in's work.
    /// </summary>
    protected virtual bool CallNative(string method, params object[] args)
    {
        return false;
    }

    /// <summary>
    /// Like CallNative but for calls that return a value; false means no native answer, so callers
    /// can tell a missing SDK from a default answer and pick their own fallback.
    /// </summary>
    protected virtual bool AskNative<T>(string method, out T answer, params object[] args)
    {
        answer = default(T);
        return false;
    }

    /// <summary>
    /// Serves calls with no local equivalent; on the editor, showBBS only logs "editor: showBBS is
    /// not available on this platform".
    /// </summary>
    private void CallOrLog(string method, params object[] args)
    {
        if (!CallNative(method, args))
        {
            Debug.Log(platformName + ": " + method + " is not available on this platform");
        }
    }

    /// <summary>
    /// Returns the native answer when there is one, else the given fallback; on the editor
    /// getPlatformId returns "0" and isPausePlayAudio returns the locally stored flag.
    /// </summary>
    private T AskOr<T>(string method, T fallback)
    {
        T answer;
        return AskNative(method, out answer) ? answer : fallback;
    }

    /// <summary>
    /// What the native SDK does with UnitySendMessage: calls the method on the callback object.
    /// </summary>
    private void SendToGame(string method, string data)
    {
        // The object is looked up by name on every send, so renaming or deactivating it leaves the
        // answer undelivered with only a warning; GameObject.Find sees active objects only.
        GameObject target = GameObject.Find(callbackGameObj);
        if (target != null)
        {
            // SendMessage runs the method at once, so a local answer reaches the game before the
            // calling SDK method returns.
            target.SendMessage(method, data);
        }
        else
        {
            Debug.LogWarning("SDK callback " + method + ": no object " + callbackGameObj);
        }
    }

    public bool isSDKEnabled()
    {
        return sdkEnabled;
    }

    public void SetSDKEnabled(bool enabled)
    {
        sdkEnabled = enabled;
    }

    public string getPlatformId()
    {
        // Each getter below hands back the native answer or, without one, the fixed text given
        // here.
        return AskOr("getPlatformId", "0");
    }

    public string getPlatformTag()
    {
        return AskOr("getPlatformTag", EditorTag);
    }

    public virtual string getRawFNPid()
    {
        return AskOr("getRawFNPid", "0");
    }

    public string getRawFNPTag()
    {
        return AskOr("getRawFNPTag", EditorTag);
    }

    public virtual string getSyChannel()
    {
        return AskOr("getSyChannel", "-1");
    }

    public string getFNGid()
    {
        return AskOr("getFNGid", "0");
    }

    public string getPackageName()
    {
        return AskOr("getPackageName", "");
    }

    /// <summary>
    /// A whole number as text (callers int.Parse it).
    /// </summary>
    public string getVersionCode()
    {
        // The fallback "1" keeps that int.Parse working without a native SDK.
        return AskOr("getVersionCode", "1");
    }

    public string getVersionName()
    {
        // Falls back to Application.version, the version set in the Unity project.
        return AskOr("getVersionName", Application.version);
    }

    public string getTelephony()
    {
        return AskOr("getTelephony", "");
    }

    public void setDefaultCallbackGameObj(string name)
    {
        // Stored before the native call, so local answers through SendToGame reach the same object
        // the native SDK is told to use.
        callbackGameObj = name;
        CallNative("setDefaultCallbackGameObj", name);
    }

    public void toast(string msg)
    {
        if (!CallNative("toast", msg))
        {
            Debug.Log("toast: " + msg);
        }
    }

    /// <summary>
    /// The answer comes later through callback_showConfirm, which calls one of the two callbacks.
    /// </summary>
    public void showConfirm(string title, string msg, string okText, string cancelText, callback onOk, callback onCancel)
    {
        // Stored before asking, so a second showConfirm before the answer replaces this pair and
        // only the latest confirm's handlers can fire.
        confirmOk = onOk;
        confirmCancel = onCancel;
        if (!CallNative("showConfirm", title, msg, okText, cancelText))
        {
            Debug.Log("showConfirm [" + title + "] " + msg + " (" + okText + "/" + cancelText + "), waiting for callback_showConfirm");
        }
    }

    /// <summary>
    /// "ok" (or "1", "true", "yes") calls the ok callback, "cancel" (or "0", "false", "no") the
    /// cancel one; each confirm is answered once.
    /// </summary>
    public void callback_showConfirm(string answer)
    {
        callback chosen;
        // Null becomes empty text and falls to the default case; trimming and lowercasing let " OK
        // " or "Yes" pick the ok handler.
        switch ((answer ?? "").Trim().ToLowerInvariant())
        {
            case "ok":
            case "1":
            case "true":
            case "yes":
                chosen = confirmOk;
                break;
            case "cancel":
            case "0":
            case "false":
            case "no":
                chosen = confirmCancel;
                break;
            default:
                Debug.LogWarning("callback_showConfirm: unknown answer " + answer);
                // Returns before clearing, so the pending handlers stay for a later, valid answer.
                return;
        }
        // Cleared before the call, so a repeated answer finds no handler, and a handler that opens
        // a new confirm keeps its new pair.
        confirmOk = null;
        confirmCancel = null;
        if (chosen != null)
        {
            chosen();
        }
    }

    public CheckNetworkStatusResult getNetworkStatus()
    {
        int status;
        if (AskNative("getNetworkStatus", out status))
        {
            // The native integer is cast straight to the enum, so the native side must number its
            // statuses as CheckNetworkStatusResult does.
            return (CheckNetworkStatusResult)status;
        }
        switch (Application.internetReachability)
        {
            // Unity's local area network reachability is reported as WiFi and carrier data as
            // carrier; anything else is reported as not reachable.
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                return CheckNetworkStatusResult.ReachableViaWiFi;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                return CheckNetworkStatusResult.ReachableViaCarrier;
            default:
                return CheckNetworkStatusResult.NotReachable;
        }
    }

    public void checkAppVersion()
    {
        CallOrLog("checkAppVersion");
    }

    /// <summary>
    /// Without a native SDK the editor account logs in at once, answered as the SDK answers:
    /// "uname|@#@|account|@#@|ext" to callback_login.
    /// </summary>
    public void login()
    {
        if (!CallNative("login"))
        {
            // The answer arrives synchronously (see SendToGame), so the callback object must be
            // ready to handle callback_login before login is called.
            SendToGame("callback_login", EditorLogin());
        }
    }

    public void switchUser()
    {
        if (!CallNative("switchUser"))
        {
            SendToGame("callback_switchUser", EditorLogin());
        }
    }

    public void logout()
    {
        if (!CallNative("logout"))
        {
            // Logout is confirmed locally with an empty payload to callback_loginOut.
            SendToGame("callback_loginOut", "");
        }
    }

    private static string EditorLogin()
    {
        // Joins three fields, "editor", "editor" and an empty extension, giving
        // "editor|@#@|editor|@#@|" with a trailing separator.
        return string.Join(LoginSeparator, EditorTag, EditorTag, "");
    }

    public void log(SdkLogType type, string p1, string p2, string p3, string p4, string p5, string p6)
    {
        // The enum goes out as its integer, LoginFinish 0 through RoleLevelUp 4, so reordering
        // SdkLogType changes what the native side receives.
        if (!CallNative("log", (int)type, p1, p2, p3, p4, p5, p6))
        {
            Debug.Log("SDK log " + type + ": " + string.Join(", ", p1, p2, p3, p4, p5, p6));
        }
    }

    /// <summary>
    /// Without a native SDK nothing can be bought: the order is answered as failed.
    /// </summary>
    public void pay(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10, string p11, string p12)
    {
        if (!CallNative("pay", p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12))
        {
            Debug.Log("pay: " + string.Join(", ", p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12) + " is not paid, no payment on this platform");
            // The failure callback is sent before pay returns, with a fixed message as its data.
            SendToGame("callback_payOnFailed", "pay is not available on this platform");
        }
    }

    public void showAssistant()
    {
        CallOrLog("showAssistant");
    }

    public void closeAssistant()
    {
        CallOrLog("closeAssistant");
    }

    public void exit()
    {
        if (!CallNative("exit"))
        {
            // Without a native SDK the app quits directly; Application.Quit is ignored in the
            // Unity editor.
            Application.Quit();
        }
    }

    public void sdkCall(string data)
    {
        if (!CallNative("sdkCall", data))
        {
            Debug.Log("sdkCall: " + data);
        }
    }

    public void showCustomerService()
    {
        CallOrLog("showCustomerService");
    }

    public void showUserCenter()
    {
        CallOrLog("showUserCenter");
    }

    public void showBBS()
    {
        CallOrLog("showBBS");
    }

    public void showHomeWeb()
    {
        CallOrLog("showHomeWeb");
    }

    public void showGift()
    {
        CallOrLog("showGift");
    }

    public void showSociety()
    {
        CallOrLog("showSociety");
    }

    public void startTalk(string p1, string p2, string p3, string p4)
    {
        CallOrLog("startTalk", p1, p2, p3, p4);
    }

    public void stopTalk()
    {
        CallOrLog("stopTalk");
    }

    public void playTalk(string path)
    {
        CallOrLog("playTalk", path);
    }

    public void stopPlayTalk()
    {
        CallOrLog("stopPlayTalk");
    }

    public void pcmToMp3(string input, string output)
    {
        CallOrLog("pcmToMp3", input, output);
    }

    public void uploadVoice(string p1, string p2, string p3)
    {
        CallOrLog("uploadVoice", p1, p2, p3);
    }

    public void downloadVoice(string p1, string p2, string p3)
    {
        CallOrLog("downloadVoice", p1, p2, p3);
    }

    public void setOauthData(string data)
    {
        CallOrLog("setOauthData", data);
    }

    public void initYunvaSDK()
    {
        CallOrLog("initYunvaSDK");
    }

    public void loginBinding(string p1, string p2)
    {
        CallOrLog("loginBinding", p1, p2);
    }

    public void logoutYunva()
    {
        CallOrLog("logoutYunva");
    }

    public void uploadVoiceMessage(string path, long time, string ext)
    {
        CallOrLog("uploadVoiceMessage", path, time, ext);
    }

    public void openMic(string p1)
    {
        CallOrLog("openMic", p1);
    }

    public void closeMic(string p1)
    {
        CallOrLog("closeMic", p1);
    }

    public void setPausePlayAudio(bool pause)
    {
        if (!CallNative("setPausePlayAudio", pause))
        {
            // Only the local flag changes; isPausePlayAudio reads it back when the native SDK
            // gives no answer.
            pausePlayAudio = pause;
        }
    }

    public bool isPausePlayAudio()
    {
        return AskOr("isPausePlayAudio", pausePlayAudio);
    }

    public void getShareInfo(string p1, string p2, string p3, string p4, string p5, string p6, string p7)
    {
        CallOrLog("getShareInfo", p1, p2, p3, p4, p5, p6, p7);
    }

    public void share(string p1, string p2, string p3, string p4, string p5)
    {
        CallOrLog("share", p1, p2, p3, p4, p5);
    }

    public void copyTextToClipboard(string text)
    {
        if (!CallNative("copyTextToClipboard", text))
        {
            // Kept in memory, not on the system clipboard; null is stored as empty text, which
            // getTextFromClipboard then returns.
            clipboard = text ?? "";
        }
    }

    public string getTextFromClipboard()
    {
        return AskOr("getTextFromClipboard", clipboard);
    }

    /// <summary>
    /// The picture is a Unity object that cannot be handed to the native side.
    /// </summary>
    public void savePng(string name, UnityEngine.UI.RawImage image)
    {
        // Never forwarded, so on every platform, Android included, it only logs.
        Debug.Log(platformName + ": savePng(" + name + ") is not available on this platform");
    }

    public void saveMyQrCode(string imageName, string path)
    {
        CallOrLog("saveMyQrCode", imageName, path);
    }

    public void uploadImage(string path)
    {
        CallOrLog("uploadImage", path);
    }

    /// <summary>
    /// Without a native SDK the log is a file under the persistent data folder, started anew here
    /// when open.
    /// </summary>
    public void initSdkLog(string file, bool open)
    {
        if (CallNative("initSdkLog", file, open))
        {
            return;
        }
        // The file is placed in Application.persistentDataPath, which persists between runs.
        sdkLogPath = Path.Combine(Application.persistentDataPath, file);
        sdkLogOpen = open;
        if (open)
        {
            // Opening empties any earlier file; with open false the file keeps its content, but
            // setSdkLog stops appending.
            File.WriteAllText(sdkLogPath, "");
        }
    }

    public void setSdkLog(string text)
    {
        // The native call comes first; the file line is written only when the native SDK declines
        // and initSdkLog opened the log, so nothing is written before initSdkLog.
        if (!CallNative("setSdkLog", text) && sdkLogOpen)
        {
            // Each line starts with the local time as year-month-day hour:minute:second and ends
            // with a newline.
            File.AppendAllText(sdkLogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + "\n");
        }
    }

    public string getSdkLog()
    {
        string text;
        if (AskNative("getSdkLog", out text))
        {
            return text;
        }
        // Empty before initSdkLog or when the file is gone.
        return sdkLogPath != null && File.Exists(sdkLogPath) ? File.ReadAllText(sdkLogPath) : "";
    }

    public void TLog(int id, string text)
    {
        if (!CallNative("TLog", id, text))
        {
            Debug.Log("TLog " + id + ": " + text);
        }
    }

    public void TLogSetDebug(string value)
    {
        if (!CallNative("TLogSetDebug", value))
        {
            Debug.Log("TLogSetDebug: " + value);
        }
    }

    public bool isSurportChuShouTv()
    {
        // Feature queries answer false without a native SDK.
        return AskOr("isSurportChuShouTv", false);
    }

    public void openChuShouTv()
    {
        CallOrLog("openChuShouTv");
    }

    public void openJingmoAccount()
    {
        CallOrLog("openJingmoAccount");
    }

    public bool isSurportPopPage()
    {
        return AskOr("isSurportPopPage", false);
    }

    public void openPopPage()
    {
        CallOrLog("openPopPage");
    }

    public bool isSurportHandshank()
    {
        return AskOr("isSurportHandshank", false);
    }

    public void handshankListener()
    {
        CallOrLog("handshankListener");
    }

    public void handshankShowButton()
    {
        CallOrLog("handshankShowButton");
    }

    public void handshankHideButton()
    {
        CallOrLog("handshankHideButton");
    }
}
