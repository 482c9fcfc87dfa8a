// Plain stand-in for the absent native platform SDK that the Android activity carries (the methods
// SDKAndroidProxy forwards under SDKProxy's method names). A login answers at once to callback_login with
// "uname|@#@|account|@#@|ext" made from this machine's device id; a pay is never paid (callback_payOnFailed);
// logout and switchUser answer their callbacks; getters give plain values; the rest is logged. Answers go
// through UnitySendMessage to the object set by setDefaultCallbackGameObj ("Main Camera" by default).
using System;

namespace UnityEngine.AndroidSdk
{
    internal static partial class UnityPlayerActivity
    {
        const string LoginSeparator = "|@#@|";

        static string sdkCallbackObject = "Main Camera";
        static string clipboard = "";
        static bool pausePlayAudio;

        static bool Sdk(string method, object[] args, out object answer)
        {
            answer = null;
            switch (method)
            {
                case "setDefaultCallbackGameObj": sdkCallbackObject = Text(args, 0); return true;
                case "login": UnitySendMessage(sdkCallbackObject, "callback_login", LoginResult()); return true;
                case "switchUser": UnitySendMessage(sdkCallbackObject, "callback_switchUser", LoginResult()); return true;
                case "logout": UnitySendMessage(sdkCallbackObject, "callback_loginOut", ""); return true;
                case "pay":
                    Debug.Log("[AndroidSdk] pay(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ") - not paid");
                    UnitySendMessage(sdkCallbackObject, "callback_payOnFailed", "order " + Text(args, 0) + " is not paid: no payment on this device");
                    return true;
                case "getPlatformTag":
                case "getRawFNPTag": answer = "android"; return true;
                case "getPlatformId":
                case "getRawFNPid":
                case "getFNGid": answer = "0"; return true;
                case "getSyChannel": answer = "-1"; return true;
                case "getPackageName": answer = "com.unity3d.player"; return true;
                case "getVersionCode": answer = "1"; return true;
                case "getVersionName": answer = Application.version; return true;
                case "getTelephony": answer = ""; return true;
                case "getSdkLog": answer = ""; return true;
                // CheckNetworkStatusResult's numbers: 0 not reachable, 1 WiFi, 2 carrier.
                case "getNetworkStatus":
                    answer = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? 1
                        : Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ? 2 : 0;
                    return true;
                case "copyTextToClipboard": clipboard = Text(args, 0); return true;
                case "getTextFromClipboard": answer = clipboard; return true;
                case "setPausePlayAudio": pausePlayAudio = args != null && args.Length > 0 && args[0] is bool && (bool)args[0]; return true;
                case "isPausePlayAudio": answer = pausePlayAudio; return true;
                case "isSurportChuShouTv":
                case "isSurportPopPage":
                case "isSurportHandshank": answer = false; return true;
            }
            return false;
        }

        /// <summary>The account is this machine's device id; the name is made from it.</summary>
        static string LoginResult()
        {
            string id = SystemInfo.deviceUniqueIdentifier;
            return string.Join(LoginSeparator, "player_" + id.Substring(0, Math.Min(8, id.Length)), "android_" + id, "");
        }
    }
}
