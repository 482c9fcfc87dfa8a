/*
 * Wraps ResLoader for UI prefabs behind one instance created when the class initialises. GetUIGO
 * and GetUIGOAndUnload each start an asynchronous load by path. Each casts the loaded asset to
 * GameObject and passes it to the caller's callback, and GetUIGO can first add UnRevised to it.
 * CancelGetUIGO passes the cancellation to ResLoader by path, and cacheRetensionTime is stored
 * state whose starting value comes from ResLoader.
 */
using UnityEngine;

namespace MELRAVO.Game.Res
{
    /// <summary>
    /// 职责:
    /// * 请求加载UI资源(UI)
    /// * 释放UI资源(UI)
    /// * 是对ResLoader的包装
    /// </summary>
    public partial class UIResMgr
    {
        public delegate void UIGOLoaded(GameObject go);

        #region Private fields
        static UIResMgr _instance = new UIResMgr();

        /// <summary>
        /// The value is copied once from ResLoader.cacheLifeTime when the instance is built, and
        /// later changes to that value do not reach this field.
        /// </summary>
        float _cacheRetensionTime = ResLoader.cacheLifeTime;
        #endregion

        /// <summary>
        /// UI资源缓存多久之后就尝试释放
        /// </summary>
        public float cacheRetensionTime
        {
            get
            {
                return _cacheRetensionTime;
            }
            set
            {
                _cacheRetensionTime = value;
            }
        }

        public static UIResMgr Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// 请求加载UI(GameObject)
        /// </summary>
        /// <param name="uiPath"></param>
        /// <param name="callback">要求保证非空</param>
        public void GetUIGO(string uiPath, UIGOLoaded callback, bool isnotDestroy)
        {
            ResLoader.Instance.LoadSimpleAsync(uiPath, new ResLoader.ResLoadedCallback((o) =>
            {
                // The as cast gives null for an asset that is not a GameObject; with isnotDestroy
                // set, AddComponent would then throw before callback runs.
                GameObject go = o as GameObject;
                if (isnotDestroy)
                {
                    // UnRevised is added before callback runs, so the caller already finds it on
                    // the object.
                    go.AddComponent<UnRevised>();
                }
                callback(go);
            }));
        }

        /// <summary>
        /// 请求加载UI(GameObject),并释放资源
        /// <param name="uiPath"></param>
        /// <param name="callback">要求保证非空</param>
        public void GetUIGOAndUnload(string uiPath, UIGOLoaded callback)
        {
            ResLoader.Instance.LoadSimpleAndUnLoadBackAsync(uiPath, new ResLoader.ResLoadedCallback((o) =>
            {
                // The cast is the same as in GetUIGO, but the load goes through ResLoader's
                // unload-back path and no component is added.
                var go = o as GameObject;
                callback(go);
            }));
        }

        /// <summary>
        /// 取消请求列表中的callback
        /// </summary>
        /// <param name="uiPath"></param>
        /// <param name="callback"></param>
        public void CancelGetUIGO(string uiPath, UIGOLoaded callback)
        {
            ResLoader.Instance.Cancel(uiPath);
        }

        /// <summary>
        /// 释放一次(UI)资源.
        /// 注意:调用了该方法后,对象就不应再被使用.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="go">Go.</param>
        public void ReleaseUIGO(string path, UIGOLoaded go)
        {
            MELRAVO.Debug.LogError(_releaseErrorPrefix + path + _releaseErrorSuffix);
        }

        /// <summary>
        /// 强制释放所有未使用的资源
        /// </summary>
        public void ForceDisposeUnusedCaches()
        {
            MELRAVO.Debug.LogWarning(_disposeWarning);
        }

        /// <summary>
        /// 每帧回调(使用Lua做Controller方可回调这个方法)
        /// </summary>
        public void Update()
        {
        }
    }
}
