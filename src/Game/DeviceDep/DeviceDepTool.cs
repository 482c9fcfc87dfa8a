/*
 * Eagerly created singleton that gives game code one C# entry point for Android-side features.
 * These cover immersive mode and a navigation-bar hide timer, the camera path and gallery refresh,
 * sharing and the clipboard, social SDK setup and URL sharing, crash-report setup, and push
 * registration and tags. Every method passes its arguments unchanged to JavaMrg.getInstance() and
 * returns its result as is. All behaviour, threading and error handling therefore live in JavaMrg.
 */
using Game.DeviceDep.Java;



namespace Game.DeviceDep
{
    /// <summary>
    /// 设备依赖的调用工具
    /// </summary>
    public class DeviceDepTool
    {
        #region  单例模式

        private DeviceDepTool() { }

        private static readonly DeviceDepTool _instance = new DeviceDepTool();

        public static DeviceDepTool instance
        {
            get { return _instance; }
        }

        #endregion

        /// <summary>
        /// 设置允许沉浸式模式
        /// </summary>
        /// <param name="enableImeersionModel">If set to <c>true</c> enable ime ersion model.</param>
        public void SetEnableImeersionModel(bool enableImeersionModel)
        {
            JavaMrg.getInstance().SetEnableImeersionModel(enableImeersionModel);
        }

        /// <summary>
        /// The time value is passed through unchanged, and JavaMrg decides its unit.
        /// </summary>
        public void StartNavHideTimer(int time)
        {
            JavaMrg.getInstance().StartNavHideTimer(time);
        }

        public void EndNavHideTimer()
        {
            JavaMrg.getInstance().EndNavHideTimer();
        }

        #region 相机与图库

        /// <summary>
        /// 获取相机拍摄照片的保存路径
        /// </summary>
        /// <returns></returns>
        public string GetCameraPath()
        {
            return JavaMrg.getInstance().GetCameraPath();
        }

        /// <summary>
        /// 刷新图库，保存照片到相册之后，需要刷新图库
        /// </summary>
        public void RefreshGalleryForFile(string filePath)
        {
            JavaMrg.getInstance().RefreshGalleryForFile(filePath);
        }

        #endregion


        #region 分享等功能

        /// <summary>
        /// One enum selects the target for both ShareToApp and ShareByWX, and its members have
        /// fixed integer values 0 to 3.
        /// </summary>
        public enum ShareAppType
        {
            WeChatFriend = 0,
            WeChatTimeLine = 1,
            QQ = 2,
            QQZone = 3,
        }

        public void ShareToApp(ShareAppType appType, string title, string txtContent, string barCodePath)
        {
            JavaMrg.getInstance().ShareToApp(appType, title, txtContent, barCodePath);
        }

        /// <summary>
        /// 拷贝字符串到系统粘贴板
        /// </summary>
        /// <param name="str"></param>
        public void CopyStrToClipboard(string str)
        {
            JavaMrg.getInstance().CopyStrToClipboard(str);
        }

        #endregion

        #region 微信分享功能

        /// <summary>
        /// 初始化微信SDK
        /// </summary>
        /// <param name="appID">微信分配的AppID</param>
        public void InitWXAPI(string appID)
        {
            JavaMrg.getInstance().InitWXAPI(appID);
        }

        /// <summary>
        /// 分享网址到微信
        /// </summary>
        /// <param name="title">标题</param>
        public void ShareByWX(string title, string url, ShareAppType appType)
        {
            JavaMrg.getInstance().ShareByWX(title, url, appType);
        }
        #endregion

        #region bugly日志上报功能
        /// <summary>
        /// 初始化Bugly日志上报功能
        /// </summary>
        /// <param name="appID">Bugly平台分配的APPID</param>
        /// <param name="appKey">Bugly平台分配的appKey</param>
        /// <param name="isDebug">是否是测试环境</param>
        public void InitBugly(string appID, string appKey, bool isDebug)
        {
            JavaMrg.getInstance().InitBugly(appID, appKey, isDebug);
        }

        /// <summary>
        ///     测试bugly功能
        /// </summary>
        public void TestBuglyCrash()
        {
            JavaMrg.getInstance().TestBuglyCrash();
        }
        #endregion

        #region 信鸽推送相关
        /// <summary>
        ///     注册仅设备接收推送
        /// </summary>
        public void XGRegisterPush()
        {
            JavaMrg.getInstance().XGRegisterPush();
        }

        /// <summary>
        ///     注册账号接收推送（服务器端通过账号推送时需要使用）
        /// </summary>
        public void XGRegisterPush(string account)
        {
            JavaMrg.getInstance().XGRegisterPush(account);
        }
        /// <summary>
        ///     注销推送
        /// </summary>
        public void XGUnregisterPush()
        {
            JavaMrg.getInstance().XGUnregisterPush();
        }

        /// <summary>
        ///     绑定标签（服务器可以指定给某个标签发推送）
        /// </summary>
        /// <param name="tag">标签</param>
        public void XGSetTag(string tag)
        {
            JavaMrg.getInstance().XGSetTag(tag);
        }

        /// <summary>
        ///     解绑标签
        /// </summary>
        /// <param name="tag">标签</param>
        public void XGDeleteTag(string tag)
        {
            JavaMrg.getInstance().XGDeleteTag(tag);
        }

        /// <summary>
        ///     获得推送设备注册的Token
        /// </summary>
        /// <returns>设备推送TOKEN</returns>
        public string XGGetToken()
        {
            // The token string comes straight from JavaMrg with no caching or checks here.
            return JavaMrg.getInstance().XGGetToken();
        }
        #endregion
    }
}
