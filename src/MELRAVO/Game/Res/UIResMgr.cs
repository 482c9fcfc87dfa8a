/*
 * Caches UI prefabs loaded from asset bundles, keyed by url, and gives each requester its own
 * instantiated GameObject through a UIGOLoaded callback. For a cached url, GetUIGO queues the
 * callback for the next Update. Otherwise it records the callback as pending and starts one load,
 * and OnOneUIGOLoaded builds the cache entry and calls every pending callback. ReleaseUIGO drops a
 * delegate's reference, and a cache whose count reaches zero is timestamped and queued for
 * disposal. The owner must call Update every frame.
 */
using System.Collections.Generic;
using Zero.ZeroEngine.Base;
using UnityEngine;
using MELRAVO.Game.Utils;

namespace MELRAVO.Game.Res
{
    /// <summary>
    /// Pooled cache entry for one url. releasedTime is 0 while the entry is referenced, and holds
    /// Time.time from the moment the count fell to zero.
    /// </summary>
    class UIResCache : IInst
    {
        public ResItem ri = null;
        public Object mainAsset = null;
        public int refNum = 0;
        public float releasedTime = 0.0f;

        public void IncRef()
        {
            refNum++;
        }

        public void SubRef()
        {
            refNum--;
        }

        /// <summary>
        /// Both hooks zero the count and the timestamp and drop the asset. Only OnAfterBeingUsed
        /// also drops the ResItem.
        /// </summary>
        public void OnBeforeBeingUsed()
        {
            mainAsset = null;
            refNum = 0;
            releasedTime = 0.0f;
        }

        public void OnAfterBeingUsed()
        {
            mainAsset = null;
            ri = null;
            refNum = 0;
            releasedTime = 0.0f;
        }
    }

    class LoadUIGOParam : IInst
    {
        public UIResCache resCache = null;
        public UIResMgr.UIGOLoaded callback = null;

        public void OnBeforeBeingUsed()
        {
        }

        public void OnAfterBeingUsed()
        {
            resCache = null;
            callback = null;
        }
    }

    public class UIResMgr
    {
        private static readonly UIResMgr _instance = new UIResMgr();

        private InstQueuePool<UIResCache> _cacheInstPool = new InstQueuePool<UIResCache>();
        private Dictionary<string, UIResCache> _resCacheDict = new Dictionary<string, UIResCache>();
        /// <summary>
        /// Used as a set of urls whose cache count has reached zero and which may be disposed. The
        /// bool values are not read.
        /// </summary>
        private Dictionary<string, bool> _waitForDisposeCacheDict = new Dictionary<string, bool>();
        /// <summary>
        /// Reused buffer: urls are collected while _waitForDisposeCacheDict is enumerated and
        /// removed after that, because removing from a Dictionary during enumeration invalidates
        /// the enumerator.
        /// </summary>
        private List<string> _tmpDisposeKeyList = new List<string>();

        /// <summary>
        /// Callbacks waiting for a url that is still loading. An entry is emptied when the load
        /// finishes or fails, but it is not removed.
        /// </summary>
        private Dictionary<string, Dictionary<UIGOLoaded, bool>> _uiGOCallbackDict = new Dictionary<string, Dictionary<UIGOLoaded, bool>>();
        private Queue<LoadUIGOParam> _uiGOParamQue = new Queue<LoadUIGOParam>();
        private InstQueuePool<LoadUIGOParam> _loadUIGOParamPool = new InstQueuePool<LoadUIGOParam>();
        /// <summary>
        /// References are tracked per url and callback, so a delegate holds at most one count
        /// on each url.
        /// </summary>
        private Dictionary<string, Dictionary<UIGOLoaded, bool>> _uiGORefHolderDict = new Dictionary<string, Dictionary<UIGOLoaded, bool>>();
        /// <summary>
        /// Urls whose bundle gets Unload(false) right after its main asset is taken. Only the
        /// request that starts a load sets this.
        /// </summary>
        private Dictionary<string, bool> _unloadFlagDict = new Dictionary<string, bool>();

        public delegate void UIGOLoaded(GameObject go);

        private UIResMgr()
        {
        }

        public static UIResMgr Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 缓存保留时间，超过这个时间，未使用的资源将自动释放
        /// </summary>
        public float cacheRetensionTime = 0.0f;

        public void GetUIGO(string url, UIGOLoaded callback, bool isUnload)
        {
            if (string.IsNullOrEmpty(url) || null == callback) {
                XLogger.Error("url和callback均不能为空。url：{0}，callback：{1}", url, callback);
                return;
            }

            if (_resCacheDict.ContainsKey(url)) {
                UIResCache resCache = _resCacheDict[url];
                // A cache waiting for disposal is revived. Clearing releasedTime and removing the
                // url from the dispose set keep HandleDisposeCaches from destroying it.
                if (0.0f != resCache.releasedTime) {
                    resCache.releasedTime = 0.0f;
                    if (_waitForDisposeCacheDict.ContainsKey(url)) {
                        // 确保资源不会被释放
                        _waitForDisposeCacheDict.Remove(url);
                    }
                }
                // A reference is added only for a delegate that holds none yet. Two GetUIGO calls
                // with the same callback therefore need a single ReleaseUIGO.
                if (!GetRefHolders(url).ContainsKey(callback)) {
                    resCache.IncRef();
                    GetRefHolders(url).Add(callback, true);
                }
                // Delivery from the cache is deferred to the next Update, so the callback never
                // runs inside this call.
                HandleAfterUIGOLoaded(resCache, callback, true);
                return;
            }

            if (!_uiGOCallbackDict.ContainsKey(url)) {
                _uiGOCallbackDict.Add(url, new Dictionary<UIGOLoaded, bool>());
            }

            Dictionary<UIGOLoaded, bool> callbackDict = _uiGOCallbackDict[url];
            // The same callback must not already be pending for this url, because Dictionary.Add
            // throws on a duplicate key.
            callbackDict.Add(callback, true);

            // Only the first pending callback starts a load, so its isUnload choice is the one
            // recorded, and later requests just wait.
            if (1 == callbackDict.Count) {
                LoadParam param = null;
                if (isUnload && !_unloadFlagDict.ContainsKey(url)) {
                    _unloadFlagDict.Add(url, true);
                }
                param = LoadParam.ABLoadParam(url, OnOneUIGOLoaded, url);

                param.isNeedCache = false;

                ResManager.Instance.LoadRes(param);
            }
        }

        public void GetUIGOAndUnload(string url, UIGOLoaded callback)
        {
            GetUIGO(url, callback, true);
        }

        public void CancelGetUIGO(string url, UIGOLoaded callback)
        {
            if (string.IsNullOrEmpty(url) || null == callback) {
                XLogger.Error("url和callback均不能为空。url：{0}，callback：{1}", url, callback);
                return;
            }

            Dictionary<UIGOLoaded, bool> callBackDict = null;
            // Once the load has finished, the pending set is empty and there is nothing to cancel.
            // The underlying load is cancelled only when its last pending callback leaves.
            if (!_uiGOCallbackDict.TryGetValue(url, out callBackDict) || !callBackDict.ContainsKey(callback)) {
                return;
            }
            callBackDict.Remove(callback);

            if (callBackDict.Count <= 0) {
                ResManager.Instance.CancelLoadRes(url, OnOneUIGOLoaded);
            }
        }

        public void ReleaseUIGO(string url, UIGOLoaded callback)
        {
            if (string.IsNullOrEmpty(url) || null == callback) {
                XLogger.Error("url和callback均不能为空。url：{0}，callback：{1}", url, callback);
                return;
            }

            // Cancelling first keeps a still-pending request from being delivered after release.
            CancelGetUIGO(url, callback);

            Dictionary<UIGOLoaded, bool> refHolders = null;
            if (!_uiGORefHolderDict.TryGetValue(url, out refHolders) || !refHolders.ContainsKey(callback)) {
                return;
            }
            refHolders.Remove(callback);
            UIResCache resCache = null;
            // A count reaching zero destroys nothing here. It stamps releasedTime and queues the
            // url, and the destroy happens in HandleDisposeCaches.
            if (_resCacheDict.TryGetValue(url, out resCache) && resCache.refNum > 0) {
                resCache.SubRef();
                if (resCache.refNum <= 0) {
                    if (!_waitForDisposeCacheDict.ContainsKey(url)) {
                        _waitForDisposeCacheDict.Add(url, true);
                    }
                    resCache.releasedTime = Time.time;
                }
            }
        }

        public void ForceDisposeUnusedCaches()
        {
            HandleDisposeCaches(false);
        }

        public void Update()
        {
            HandleCallbacks_ForUIGO();
            HandleDisposeCaches(true);
        }

        private void HandleDisposeCaches(bool isCheckReleasedTime)
        {
            if (_waitForDisposeCacheDict.Count <= 0) {
                return;
            }
            if (_tmpDisposeKeyList.Count > 0) {
                _tmpDisposeKeyList.Clear();
            }
            var enumerator = _waitForDisposeCacheDict.GetEnumerator();
            string url = null;
            UIResCache resCache = null;
            while (enumerator.MoveNext()) {
                url = enumerator.Current.Key;

                if (_resCacheDict.ContainsKey(url)) {
                    resCache = _resCacheDict[url];
                    // With the time check, a cache released at 10.0 with a retention of 5 is
                    // destroyed on the first Update where Time.time is at least 15.0. With the
                    // default retention of 0, it goes on the next Update. Urls absent from
                    // _resCacheDict are skipped and stay in the set.
                    if (!isCheckReleasedTime || (resCache.releasedTime > 0.0f && Time.time - resCache.releasedTime >= cacheRetensionTime)) {
                        _tmpDisposeKeyList.Add(url);
                    }
                }
            }
            for (int i=0;i<_tmpDisposeKeyList.Count;i++) {
                url = _tmpDisposeKeyList[i];
                resCache = _resCacheDict[url];
                resCache.ri.Destroy();

                _resCacheDict.Remove(url);
                _waitForDisposeCacheDict.Remove(url);
                _cacheInstPool.GiveBackInst(resCache);
            }
        }

        private void OnOneUIGOLoaded(LoadResult lr)
        {
            string url = lr.param as string;
            ResItem ri = lr.item;
            Object mainAsset = null;
            // A missing ResItem, or a basicRes that is not an AssetBundle, is logged and ends in
            // the failure path below.
            AssetBundle ab = null != ri ? ri.basicRes as AssetBundle : null;
            if (null != ab) {
                mainAsset = ab.GetMainAsset();
                if (_unloadFlagDict.ContainsKey(url)) {
                    // Unload(false) frees the bundle but keeps the main asset already loaded from
                    // it.
                    ab.Unload(false);
                    _unloadFlagDict.Remove(url);
                }
            } else {
                XLogger.Error("{0}的basicRes不是AssetBundle类型, ri.basicRes: {1}", url, null != ri ? ri.basicRes : null);
            }

            Dictionary<UIGOLoaded, bool> callBackDict = null;
            // On failure, the pending callbacks are dropped without being called, the ResItem is
            // deleted and no cache entry is made.
            if (null == mainAsset) {
                if (_uiGOCallbackDict.TryGetValue(url, out callBackDict)) {
                    callBackDict.Clear();
                }
                if (null != ri) ResManager.Instance.DelRes(ri);
                return;
            }

            UIResCache resCache = _cacheInstPool.TakeInst();
            resCache.ri = ri;
            resCache.mainAsset = mainAsset;
            _resCacheDict.Add(url, resCache);
            // Each pending callback takes a reference unless it already holds one and is called at
            // once rather than deferred. The pending set is cleared afterwards.
            if (_uiGOCallbackDict.TryGetValue(url, out callBackDict)) {
                var enumerator = callBackDict.GetEnumerator();
                while (enumerator.MoveNext()) {
                    UIGOLoaded callback = enumerator.Current.Key;
                    if (!GetRefHolders(url).ContainsKey(callback)) {
                        resCache.IncRef();
                        GetRefHolders(url).Add(callback, true);
                    }
                    HandleAfterUIGOLoaded(resCache, callback, false);
                }
                callBackDict.Clear();
            }
        }

        private Dictionary<UIGOLoaded, bool> GetRefHolders(string url)
        {
            Dictionary<UIGOLoaded, bool> holders = null;
            if (!_uiGORefHolderDict.TryGetValue(url, out holders)) {
                holders = new Dictionary<UIGOLoaded, bool>();
                _uiGORefHolderDict.Add(url, holders);
            }
            return holders;
        }

        private void HandleAfterUIGOLoaded(UIResCache resCache, UIGOLoaded callback, bool isDelayCall)
        {
            if (!isDelayCall) {
                OnCall_ForUIGO(resCache, callback);
                return;
            }

            LoadUIGOParam param = _loadUIGOParamPool.TakeInst();
            param.resCache = resCache;
            param.callback = callback;
            _uiGOParamQue.Enqueue(param);
        }

        private void HandleCallbacks_ForUIGO()
        {
            while (_uiGOParamQue.Count > 0) {
                LoadUIGOParam param = _uiGOParamQue.Dequeue();
                // An exception from one callback is logged, and the loop goes on to the next
                // queued entry.
                try {
                    OnCall_ForUIGO(param.resCache, param.callback);
                    _loadUIGOParamPool.GiveBackInst(param);
                } catch (System.Exception e) {
                    XLogger.Error(e.ToString());
                }
            }
        }

        private void OnCall_ForUIGO(UIResCache resCache, UIGOLoaded callback)
        {
            GameObject go = null;
            // Each call instantiates a fresh copy of the cached prefab, so every requester owns
            // its own GameObject.
            go = Object.Instantiate(resCache.mainAsset as GameObject);
            if (null != callback) {
                callback(go);
            }
        }
    }
}
