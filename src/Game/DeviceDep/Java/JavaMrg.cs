/*
 * Bridges Unity C# code and the running Android activity through AndroidJavaClass and
 * AndroidJavaObject. getInstance creates the component on first use, and Init must run before Java
 * calls, because it fetches the current activity into jo. Most wrappers skip the call when not on
 * Android or when jo is null. String-argument methods such as batteryChange, setWifiInfo and
 * endTalk receive data back from the Java side, parse it into PhoneUtil state, or fire a callback
 * stored in callbackDic. The voice-talk flow shares callbackDic and contentMsg: startTalk
 * registers a callback, ShowMessage appends text, and endTalk delivers it and resets.
 */
using UnityEngine;


using Core.Utils;
using Zero.ZeroEngine.Base;
using System.Collections.Generic;
using static Game.DeviceDep.DeviceDepTool;

namespace Game.DeviceDep.Java
{
    public class JavaMrg : MonoBehaviour
    {
        /// <summary>
        /// startTalk stores its callback under this key and endTalk looks it up there. Only one
        /// talk callback is held at a time, because a later store overwrites the earlier one.
        /// </summary>
        public static readonly string TalkKeyString = "TalkKey";

        private AndroidJavaClass jc;

        private AndroidJavaObject jo;

        private static JavaMrg instance = null;

        /// <summary>
        /// Assigning through the indexer replaces any callback already stored under the same key
        /// instead of throwing.
        /// </summary>
        private Dictionary<string, PhoneUtilDefine.CommonCallBack> callbackDic =
            new Dictionary<string, PhoneUtilDefine.CommonCallBack>();
        /// <summary>
        /// Built up by ShowMessage. endTalk passes it to the talk callback and then resets it to an
        /// empty string.
        /// </summary>
        private string contentMsg;

        public static JavaMrg getInstance()
        {
            if (null == instance) {
                // Requires an active GameObject named "Main Camera" in the scene. The component is
                // added only while instance is still null.
                instance = GameObject.Find("Main Camera").AddComponent<JavaMrg>();
            }

            return instance;
        }

        public void Init()
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // currentActivity is the activity running the Unity player. Every later jo.Call
            // invokes a Java method on that activity.
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        public void Call(string methodName, params object[] para)
        {
            // Only the platform is checked here, so on Android Init must already have set jo.
            if (Application.platform == RuntimePlatform.Android) {
                jo.Call(methodName, para);
            }
        }

        public void Call(string methodName)
        {
            if (Application.platform == RuntimePlatform.Android) {
                jo.Call(methodName);
            }
        }

        public void Call(string methodName, string key, PhoneUtilDefine.CommonCallBack callback)
        {
            // The callback is stored even off Android, where the Java call itself is skipped.
            callbackDic[key] = callback;

            Call(methodName);
        }

        public void Call(string methodName, string key, PhoneUtilDefine.CommonCallBack callback,
            params object[] para)
        {
            callbackDic[key] = callback;
            Call(methodName, para);
        }

        public int restartGame(long delayTime)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null) {
                // Returns the int produced by Java. -1 means the call was not made because of the
                // platform or a missing jo.
                return jo.Call<int>("restartGame", delayTime);
            }

            return -1;
        }

#region Common

        public void ShowMessage(string msg)
        {
            // Appends rather than replaces, so several messages concatenate until endTalk clears
            // them.
            contentMsg += msg;
        }

#endregion Common

        /// <summary>
        /// 结束说话
        /// </summary>
        /// <param name="msg">文字转换成功返回的字符串</param>
        public void endTalk(string msg)
        {
            XLogger.Warning("调用了结束说话");
            // Passes FileUtils.root to the Java pcm2amr method through the singleton.
            JavaMrg.getInstance().Call("pcm2amr", FileUtils.root);

            if (callbackDic.ContainsKey(TalkKeyString)) {
                // The callback receives the accumulated contentMsg. It is then removed, so each
                // registered talk callback fires at most once.
                callbackDic[TalkKeyString](contentMsg);
                callbackDic.Remove(TalkKeyString);
            }

            // Runs whether or not a callback was registered, so the next talk session starts with
            // empty text.
            contentMsg = "";
        }

        /// <summary>
        /// 开始说话
        /// </summary>
        /// <param name="callback">转换完成的回调</param>
        public void startTalk(PhoneUtilDefine.CommonCallBack callback)
        {
            XLogger.Warning("调用了说话");
            // Gives the Java side the persistentDataPath plus "/audio" directory. The callback is
            // registered only after this call returns.
            JavaMrg.getInstance().Call("startTalk", Application.persistentDataPath + "/audio");

            callbackDic[TalkKeyString] = callback;
        }

#region BatteryManager

        public void firstGetBattery()
        {
            getInstance().Call("firstGetBattery");
        }
        
        public void talkVolume(string msg)
        {
        }

        /// <summary>
        /// 电池电量变化
        /// </summary>
        /// <param name="value"></param>
        public void batteryChange(string value)
        {
            // int.Parse throws on non-numeric text. For example, "87" sets Battery to 87.
            PhoneUtil.Battery = int.Parse(value);
        }

        /// <summary>
        /// 电池电量状态变化
        /// </summary>
        /// <param name="value"></param>
        public void batteryStateChange(string value)
        {
            // Converts the numeric string to an int for PhoneUtil.SetBatteryState, and int.Parse
            // throws on non-numeric input.
            PhoneUtil.SetBatteryState(int.Parse(value));
        }

#endregion BatteryManager

        public void networkChange(string value)
        {
        }

#region NetworkManager

        public void getWifiInfo()
        {
            getInstance().Call("getWifiInfo");
        }

        public void setWifiInfo(string value)
        {
            // Expects "name:speed:strength". For example, "HomeNet:72:3" gives WifiName "HomeNet",
            // WifiSpeed 72 and WifiStrength 3. A name containing ':' shifts the fields, and fewer
            // than three parts throws IndexOutOfRangeException.
            string[] s = value.Split(':');
            PhoneUtil.WifiName = s[0];
            PhoneUtil.WifiSpeed = int.Parse(s[1]);
            PhoneUtil.WifiStrength = int.Parse(s[2]);
        }

#endregion NetworkManager

#region Log

        public void showJavaLog(string msg)
        {
        }

#endregion Log

#region 刘海屏

        /// <summary>
        /// 底图刷新大小
        /// </summary>
        public void UpdateBGSize()
        {
            XLogger.Warning("收到来自Java的消息，调用UpdateBGSize()");
            XLogger.Warning("===== 1 调整DriverLoadingBG大小。当前Screen.width：{0}，Screen.height：{1}", Screen.width, Screen.height);

            // 延迟100ms，再刷新底图大小
            vp_Timer.In(0.1f, OnUpdateBGSize);
        }

        /// <summary>
        /// Runs after the 0.1 s timer and logs the screen size again, so it can be compared with
        /// the first log. It then asks DriverLoadingBG to resize its background.
        /// </summary>
        private void OnUpdateBGSize()
        {
            XLogger.Warning("===== 2 调整DriverLoadingBG大小。当前Screen.width：{0}，Screen.height：{1}", Screen.width, Screen.height);
            DriverLoadingBG.instance.UpdateBGSize();
        }

        /// <summary>
        /// 开启沉浸模式。小米和魅族开启沉浸模式之后才能使用刘海屏。
        /// </summary>
        /// <param name="enableImeersionModel">开启沉浸=True，关闭沉浸=False</param>
        public void SetEnableImeersionModel(bool enableImeersionModel)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null) {
                jo.Call("SetEnableImeersionModel", enableImeersionModel);
            }
        }

        /// <summary>
        /// 开启隐藏导航栏的计时器
        /// </summary>
        public void StartNavHideTimer(int time)
        {
            // Version codes below 135 return before any Java call. For example, "134" stops here
            // and "135" continues. A non-numeric code makes int.Parse throw.
            if (int.Parse(SDKProxy.instance.getVersionCode()) < 135) {
                return;
            }

            if (Application.platform == RuntimePlatform.Android && jo != null) {
                jo.Call("StartNavHideTimer", time);
            }
        }

        /// <summary>
        /// 关闭隐藏导航栏的计时器
        /// </summary>
        public void EndNavHideTimer()
        {
            if (Application.platform == RuntimePlatform.Android && jo != null) {
                jo.Call("EndNavHideTimer");
            }
        }

#endregion 刘海屏

#region 软键盘

        public void showHalfKB(string[] args)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null) {
                // A string[] converts to object[] through array covariance, so args becomes the
                // params array itself. Each string reaches showeditBox as a separate Java
                // argument.
                jo.Call("showeditBox", args);
            }
        }

        public void CloseHalfKB(string value)
        {
            CheckCharInputLength();
        }

        public void UpdateHalfKB(string value)
        {
        }

        private void CheckCharInputLength()
        {
        }


        
        public int curMaxCharInput;

        public void OnInputClick(string xy)
        {
        }

        public void CanelInput(string value)
        {
        }

#endregion 软键盘

#region 屏幕旋转设置

        public bool IsOpenRotationSetting()
        {
            bool result = false;
            // "???" is kept when jo is null, so the result is false. Unlike the other wrappers,
            // this method has no platform check.
            string str = "???";
            if (jo != null) {
                str = jo.Call<string>("GetRotationSetting");
            }

            // Only the exact string "Yes" counts as enabled, and any other reply gives false.
            result = "Yes" == str ? true : false;
            XLogger.Warning("系统是否开启了屏幕旋转：{0}，字符串：{1}", result, str);
            return result;
        }

        /// <summary>
        /// 切换了自动旋转的回调
        /// </summary>
        /// <param name="value"></param>
        public void RotateSetChangeCallBack(string value)
        {
            // The string argument is ignored, and the current setting is reapplied through
            // DeviceDepConfigMgr.
            DeviceDepConfigMgr.instance.ApplyScreenRotationSetting();
        }

#endregion 屏幕旋转设置
#region 内存

        public int GetTotalPrivateDirtyMem()
        {
            // Returns 0 off Android or before Init, and otherwise whatever the Java method
            // reports.
            int ret = 0;
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                ret = jo.Call<int>("GetTotalPrivateDirtyMem");
            }
            return ret;
        }

        public int GetTotalPssMem()
        {
            // Same fallback as above: 0 unless the Java call is made.
            int ret = 0;
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                ret = jo.Call<int>("GetTotalPssMem");
            }
            return ret;
        }

        public int GetTotalSharedDirtyMem()
        {
            // Same fallback as above: 0 unless the Java call is made.
            int ret = 0;
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                ret = jo.Call<int>("GetTotalSharedDirtyMem");
            }
            return ret;
        }

#endregion 内存

// Android平台添加二维码与截图分享功能
#region   SharePlugIns

        /// <summary>
        /// Android方法
        /// 获取相机的路径.
        /// </summary>
        public string GetCameraPath() {

            // The Java method name is lowercase getCameraPath, and an empty string is returned
            // when the call is not made.
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                return jo.Call<string>("getCameraPath");
            }
            return "";
        }

        public void RefreshGalleryForFile(string filePath)
        {
            // A null or empty path returns before reaching Java.
            if (string.IsNullOrEmpty(filePath) == true)
            {
                return;
            }

            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                jo.Call("RefreshGalleryForFile",filePath);
            }
        }

        public void ShareToApp(ShareAppType appType, string title, string txtContent, string barCodePath)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null) {
                // The enum is cast to int before crossing to Java, and arguments go in the order
                // type, title, text, barcode path.
                jo.Call("onShare", (int) appType, title, txtContent, barCodePath);
            }
        }

        public void CopyStrToClipboard(string str)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                jo.Call("CopyTextToPhone", str);
            }
        }

#endregion SharePlugIns

#region   Android.Call遗留问题

        public void InitWXAPI(string appID)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                jo.Call("InitWXAPI", appID);
            }
        }

        public void ShareByWX(string title, string url, ShareAppType appType)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                // The Java method is named ShareByWechat, and its arguments are ordered title,
                // url, then the type as an int.
                jo.Call("ShareByWechat", title, url, (int)appType);
            }
        }

#endregion Android.Call遗留问题

#region Bugly

        /// <summary>
        /// 初始化Bugly
        /// </summary>
        public void InitBugly(string appID, string appKey, bool isDebug)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                // The isDebug flag is passed through unchanged with the app id and key.
                jo.Call("InitBugly", appID, appKey, isDebug);
            }
        }

        /// <summary>
        /// 测试Bugly-抛出Java异常用
        /// </summary>
        public void TestBuglyCrash()
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                jo.Call("TestBuglyCrash");
            }
        }

#endregion Bugly

#region XG

        /// <summary>
        /// 注册信鸽推送
        /// </summary>
        public void XGRegisterPush()
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                // This overload and the next call the same Java method name, and the account
                // argument selects the Java overload by argument count.
                jo.Call("XGRegisterPush");
            }
        }

        /// <summary>
        /// 信鸽 绑定账户
        /// </summary>
        /// <param name="account"></param>
        public void XGRegisterPush(string account)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                jo.Call("XGRegisterPush", account);
            }
        }

        /// <summary>
        /// 取消信鸽推送
        /// </summary>
        public void XGUnregisterPush()
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                jo.Call("XGUnregisterPush");
            }
        }

        /// <summary>
        /// 设置信鸽标签
        /// </summary>
        /// <param name="tag"></param>
        public void XGSetTag(string tag)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                jo.Call("XGSetTag", tag);
            }
        }

        /// <summary>
        /// 删除信鸽标签
        /// </summary>
        /// <param name="tag"></param>
        public void XGDeleteTag(string tag)
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                jo.Call("XGDeleteTag", tag);
            }
        }

        /// <summary>
        /// 获取推送Token
        /// </summary>
        public string XGGetToken()
        {
            if (Application.platform == RuntimePlatform.Android && jo != null)
            {
                // Returns the Java token string, or an empty string when the call cannot be made.
                return jo.Call<string>("XGGetToken");
            }

            return "";
        }

#endregion XG
    }
}
