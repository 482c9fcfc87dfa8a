/*
 * Selects resource loader implementations, builds asset bundle paths, keeps a map of bundle
 * dependencies and runs loads through two cooperating dispatchers that share one LoadTaskBatch and
 * one ResCachePool. OpTaskDispatcher.AddTask answers from the cache pool when the cached item
 * already holds enough content. Otherwise it queues a content-upgrade task, or walks the
 * dependency map recursively. While that walk is in progress, each path has an entry in
 * _dependLoadDatas, and a parent is pushed to the batch only once all its dependencies are held.
 * DoTaskDispatcher.Update pops at most one task per call into one of three loader slots. On
 * completion it sets content, caches the item, frees the slot and calls every request's callback,
 * adding a reference for each.
 */
namespace Zero.ZeroEngine.Base
{
    using System.Collections.Generic;
    using UnityEngine;

    public class ResLoadConfig
    {
        /// <summary>
        /// One shared instance per loader kind. The global getters return these same objects, so
        /// any state a loader keeps is shared by every caller of those getters.
        /// </summary>
        static ResourceResLoad _rrl = new ResourceResLoad();
        static ABResLoad _abrl = new ABResLoad();
        static ABResCacheLoad _abrcl = new ABResCacheLoad();

        ///<summary>
        ///获取全局ResLoad
        ///</summary>
        public static BasicResLoad GetGlobalResLoad()
        {
            // Returns the same object as GetGlobalResLoad(BRLT_ABCacheLoad).
            return _abrcl;
        }

        ///<summary>
        ///默认的ResLoad获取
        ///可以回收释放Asset. 
        ///</summary>
        public static BasicResLoad GetResLoad()
        {
            // Unlike the global getter, this creates a fresh instance on every call.
            return new ABResCacheLoad();
        }

        ///<summary>
        ///获取全局ResLoad
        ///</summary>
        public static BasicResLoad GetGlobalResLoad(BaseResLoadType brtype)
        {
            BasicResLoad res = null;
            switch (brtype)
            {
            case BaseResLoadType.BRLT_ResourceLoad:
                res = _rrl;
                break;
            case BaseResLoadType.BRLT_ABLoad:
                res = _abrl;
                break;
            case BaseResLoadType.BRLT_ABCacheLoad:
                res = _abrcl;
                break;
            // An unknown type only logs an error, and the method returns null, so callers must
            // handle a null loader.
            default:
                XLogger.Error("not correct ResLoadType");
                break;
            }

            return res;
        }

        ///<summary>
        ///根据类型获取ResLoad, 非全局
        ///</summary>
        public static BasicResLoad GetResLoad(BaseResLoadType brtype)
        {
            BasicResLoad res = null;
            switch (brtype)
            {
            case BaseResLoadType.BRLT_ResourceLoad:
                res = new ResourceResLoad();
                break;
            case BaseResLoadType.BRLT_ABLoad:
                res = new ABResLoad();
                break;
            case BaseResLoadType.BRLT_ABCacheLoad:
                res = new ABResCacheLoad();
                break;
            // As in the global variant, an unknown type yields null after the error is logged.
            default:
                XLogger.Error("not correct ResLoadType");
                break;
            }

            return res;
        }
    }

    public class ResManagerConfig
    {
        /// <summary>
        /// basePath is prefixed to resource paths as is, with no separator added, so a non-empty
        /// value must end with its own slash.
        /// </summary>
        public static string basePath = "";
        public static string coroutineName = "ResManager";
        public static string pathSlash = "/";
        static string _assetbundleExtName = ".assetbundle";

        /// <summary>
        /// Appends the bundle extension, adds basePath when it is set, and passes the result to
        /// PathHelper.GetWWWResPath. For example, "ui/main" with basePath "res/" becomes
        /// GetWWWResPath("res/ui/main.assetbundle"); with an empty basePath it becomes
        /// GetWWWResPath("ui/main.assetbundle").
        /// </summary>
        public static string GetRealPath(string resPath)
        {
            string assetbundlePath = "";
            if (ResManagerConfig.basePath == "")
            {
                assetbundlePath = PathHelper.GetWWWResPath(resPath + _assetbundleExtName);
            }
            else
            {
                assetbundlePath = PathHelper.GetWWWResPath(basePath + resPath + _assetbundleExtName);
            }

            return assetbundlePath;
        }

        /// <summary>
        /// Only appends the extension; unlike GetRealPath it uses neither basePath nor PathHelper.
        /// </summary>
        public static string GetRelativePath(string resPath)
        {
            return resPath + _assetbundleExtName;
        }
    }

    public class ResDepender
    {
        /// <summary>
        /// Maps a resource path, with the extension removed, to the paths of its dependencies, also
        /// without the extension.
        /// </summary>
        Dictionary<string, List<string>> _resDepInfo;
        /// <summary>
        /// Holds every path that appears as a dependency of any resource; IsDependedRes answers
        /// from this set.
        /// </summary>
        HashSet<string> _resDependSet;

        public ResDepender()
        {

        }

        /// <summary>
        /// Rebuilds both collections from scratch on each call, so earlier dependency info is
        /// discarded rather than merged.
        /// </summary>
        public void SetDependInfo(Dictionary<string, List<string>> info)
        {
            _resDepInfo = new Dictionary<string, List<string>>();
            _resDependSet = new HashSet<string>();

            var der = info.GetEnumerator();
            while (der.MoveNext())
            {
                var curDependInfoItem = der.Current;
                // Removes the last 12 characters (the length of ".assetbundle") without checking
                // that they match, so every key and every entry must end with that suffix. For
                // example, "ui/main.assetbundle" becomes "ui/main"; a key shorter than the suffix
                // makes Substring throw.
                var resPath = curDependInfoItem.Key.Substring(0, curDependInfoItem.Key.Length - ".assetbundle".Length);

                var dependInfoList = der.Current.Value;
                var resDepList = new List<string>();
                var dependCount = dependInfoList.Count;

                for (int depIndex = 0; depIndex < dependCount; depIndex++)
                {
                    string depResPath = dependInfoList[depIndex].Substring(0, dependInfoList[depIndex].Length - ".assetbundle".Length);
                    resDepList.Add(depResPath);
                    _resDependSet.Add(depResPath);
                }

                _resDepInfo.Add(resPath, resDepList);
            }
        }

        ///<summary>
        ///获取依赖路径
        ///</summary>
        public List<string> GetResDepList(string resPath)
        {
            // Returns null before SetDependInfo has run, and also for a path with no entry,
            // because TryGetValue leaves the out value null. CheckDepend treats null as "no
            // dependencies".
            if (_resDepInfo != null)
            {
                List<string> l = null;
                _resDepInfo.TryGetValue(resPath, out l);
                return l;
            }

            return null;
        }

        ///<summary>
        ///是否为依赖资源
        ///</summary>
        public bool IsDependedRes(string resPath)
        {
            // Reports false until SetDependInfo has been called.
            if (_resDependSet != null)
            {
                return _resDependSet.Contains(resPath);
            }

            return false;
        }
    }

    ///<summary>
    ///进行实际加载操作
    ///</summary>
    public class DoTaskDispatcher
    {
        /// <summary>
        /// Caps loads in flight at three. When all slots are busy, Update does not pop, so the task
        /// stays queued in the batch.
        /// </summary>
        const int BRLOADER_MAX_COUNT = 3;//同时处理的异步资源加载数
        BasicResLoader[] _brLoaders = new BasicResLoader[BRLOADER_MAX_COUNT];
        /// <summary>
        /// Holds the request set popped for the path being completed in TaskOnLoaded, until Reset
        /// at the end of that method. CancelTask works on this set, so a callback run during
        /// dispatch can cancel entries that have not been called yet.
        /// </summary>
        TaskSetInfo _curTSI = new TaskSetInfo(false, null);

        private LoadTaskBatch _loadTaskBatch;
        private ResCachePool _cachePool;

        public DoTaskDispatcher(LoadTaskBatch batch, ResCachePool pool)
        {
            _loadTaskBatch = batch;
            _cachePool = pool;
            for (int i = 0; i < BRLOADER_MAX_COUNT; i++)
            {
                _brLoaders[i] = new BasicResLoader();
            }
        }

        /// <summary>
        /// Takes the first idle slot and pops one task. A new task starts an asynchronous load that
        /// ends in OnLoaded. An upgrade task reuses the cached item's base resource and goes
        /// through ResSet to OnResSetted, with no new load.
        /// </summary>
        public void Update()
        {
            var brLoader = GetIdleBasicRes();

            if (brLoader != null)
            {
                var taskInfo = _loadTaskBatch.PopTask();
                if (taskInfo != null)
                {
                    var loadParam = taskInfo.loadParam;

                    XLogger.Assert(loadParam != null);

                    //新任务，进行资源加载
                    if (!taskInfo.isUpRICTypeLoad)
                    {
                        // A slot keeps its loader between tasks and replaces it only when none
                        // exists yet or the requested kind differs.
                        if (brLoader.resLoad == null || brLoader.resLoad.curBRLType != loadParam.brType)
                        {
                            switch (loadParam.brType)
                            {
                            case BaseResLoadType.BRLT_ResourceLoad:
                                brLoader.resLoad = new ResourceResLoad();
                                break;
                            case BaseResLoadType.BRLT_ABLoad:
                                brLoader.resLoad = new ABResLoad();
                                break;
                            case BaseResLoadType.BRLT_ABCacheLoad:
                                brLoader.resLoad = new ABResCacheLoad();
                                break;
                            default:
                                XLogger.Error("{0} baiscType:{1} is not correct", loadParam.resPath, loadParam.brType);
                                break;
                            }
                        }

                        // The path recorded here is how TaskOnLoaded later finds and frees this
                        // slot.
                        brLoader.isInLoad = true;
                        brLoader.inLoadResPath = loadParam.resPath;
                        // loadParam is handed back to OnLoaded as its param argument.
                        brLoader.resLoad.BeginLoad(loadParam.resPath, OnLoaded, loadParam);
                    }
                    else//缓存中已存在资源；但需要提升类型加载任务
                    {
                        var cachedResItem = _cachePool.OnlyGetResItem(loadParam.resPath);
                        XLogger.Assert(cachedResItem != null);
                        if (cachedResItem.basicRes != null)
                        {
                            // Uses the highest content type currently requested for the path, not
                            // the task's own type, so requests that arrived after the upgrade was
                            // queued are served by the same pass.
                            RIContentType curRICType = _loadTaskBatch.GetCurUpestRICType(loadParam.resPath);
                            var rsParam = new ResSetParam(cachedResItem, loadParam.resPath, curRICType, true);
                            cachedResItem.ResSet(cachedResItem.basicRes, rsParam, OnResSetted);
                        }
                        else//缓存资源丢失，进行对应类型的资源加载
                        {
                            // With no base resource left, no content is set; the item goes
                            // straight to OnResSetted with the requested type and from there to
                            // completion.
                            var rsParam = new ResSetParam(cachedResItem, loadParam.resPath, loadParam.ricType, true);
                            OnResSetted(rsParam);
                        }
                    }
                }
            }
        }

        ///<summary>
        ///取消回调
        ///</summary>
        public void CancelTask(string resPath, ResManager.LoadFinished onLoaded)
        {
            if (_curTSI.reqs != null)
            {
                var count = _curTSI.reqs.Count;
                for (int index = 0; index < count; index++)
                {
                    var loadParam = _curTSI.reqs[index];
                    if (loadParam.resPath == resPath && loadParam.onLoaded == onLoaded)
                    {
                        loadParam.onLoaded = null;
                        XLogger.Warning("[RM] on res({0}) Callback has cancel request({1})", resPath, onLoaded);
                    }
                }
            }
        }

        /// <summary>
        /// On success, wraps the asset in a new ResItem, stamps its request time and sets content
        /// at the current highest requested type; ResSet then reports to OnResSetted. On a null
        /// asset, it completes with a null item, so every callback receives a null result.
        /// </summary>
        void OnLoaded(UnityEngine.Object asset, object param)
        {
            var loadParam = param as LoadParam;

            XLogger.Assert(loadParam != null);

            var rsParam = new ResSetParam(null, loadParam.resPath, loadParam.ricType, false);
            if (asset != null)//load succ
            {
                var resItem = new ResItem();
                resItem.UpdateRequestTime();
                RIContentType curRICType = _loadTaskBatch.GetCurUpestRICType(loadParam.resPath);
                rsParam.resItem = resItem;
                rsParam.ricType = curRICType;
                resItem.ResSet(asset, rsParam, OnResSetted);
            }
            else
            {
                XLogger.Error("{0} load error!!!", loadParam.resPath);
                TaskOnLoaded(rsParam);
            }
        }

        /// <summary>
        /// If a higher type was requested while content was being set, it sets the content again
        /// and returns, so completion happens once, at the final type. If the base resource is
        /// already gone, it logs the error and completes at the lower type.
        /// </summary>
        void OnResSetted(ResSetParam rsParam)
        {
            //解决已经添加一个提升类型加载任务后，又添加个更高类型的加载任务；重新提升类型解决此问题
            RIContentType curRICType = _loadTaskBatch.GetCurUpestRICType(rsParam.resPath);
            if (rsParam.ricType != curRICType)
            {
                if (rsParam.resItem.basicRes != null)
                {
                    rsParam.ricType = curRICType;
                    rsParam.resItem.ResSet(rsParam.resItem.basicRes, rsParam, OnResSetted);
                    return;
                }
                else
                {
                    XLogger.Error("Up RICType Failed, AB already unload({0}:{1}->{2}), Logic continue", rsParam.resPath, rsParam.ricType, curRICType);
                }
            }
            TaskOnLoaded(rsParam);
        }

        /// <summary>
        /// Ends upgrade tracking, pops the request set, caches the item if needed, frees the loader
        /// slot and then runs the callbacks, in that order. The slot is freed before callbacks run,
        /// so new tasks started from a callback can use it on the next Update.
        /// </summary>
        void TaskOnLoaded(ResSetParam rsParam)
        {
            ResUpRICTLoadHelper.Instance().EndUpRICTLoadTask(rsParam.resPath);

            _curTSI = _loadTaskBatch.PopTaskSetState(rsParam.resPath);

            // Only a freshly loaded item is added to the pool; an upgrade task works on an item
            // that is already cached.
            if (rsParam.resItem != null && _curTSI.isNeedCache && !rsParam.isUpRICTypeLoad)
            {
                _cachePool.AddResItem(rsParam.resPath, rsParam.resItem);
            }

            //set idle
            var loaded = false;
            // Frees the first slot whose recorded path matches the completed path.
            for (int i = 0; i < BRLOADER_MAX_COUNT; i++)
            {
                var brLoader = _brLoaders[i];
                if (brLoader.inLoadResPath == rsParam.resPath)
                {
                    XLogger.Assert(brLoader.isInLoad);
                    brLoader.SetIdle();
                    loaded = true;
                    break;
                }
            }

            XLogger.Assert(loaded);


            if (_curTSI.reqs != null)
            {
                var reqCount = _curTSI.reqs.Count;
                for (int index = 0; index < reqCount; index++)
                {
                    if (_curTSI.reqs[index].onLoaded != null)
                    {
                        if (rsParam.resItem != null)
                        {
                            // Each live callback gets its own reference, so every receiver owns
                            // one reference to release; a null item gets no reference but still
                            // triggers the callback.
                            rsParam.resItem.AddRef();
                        }
                        var result = new LoadResult(rsParam.resItem, _curTSI.reqs[index].param);
                        // A throwing callback is logged, and the remaining callbacks still run.
                        try
                        {
                            _curTSI.reqs[index].onLoaded(result);
                        }
                        catch (System.Exception e)
                        {
                            XLogger.Error("{0}: {1}({2}) run error({3})!", rsParam.resPath, _curTSI.reqs[index].onLoaded, _curTSI.reqs[index].param, e.Message);
                        }
                    }
                }

                //如果不缓存；则加载完成后；直接清理
                if (_curTSI.isNeedCache == false && reqCount == 0 && rsParam.resItem != null)
                {
                    // The item is destroyed only when the set asks for no caching, had no
                    // requests, nobody holds a reference and the pool has no entry for the path.
                    if (rsParam.resItem.refCount == 0 && _cachePool.OnlyGetResItem(rsParam.resPath) == null)
                    {
                        rsParam.resItem.Destroy();
                    }
                }
            }
            // Clears the stored set so that a later CancelTask call no longer touches it.
            _curTSI.Reset();
        }

        ///<summary>
        ///获取空闲的资源加载器
        ///</summary>
        BasicResLoader GetIdleBasicRes()
        {
            // Scans in index order and returns the first slot that is not busy, or null when all
            // three are busy.
            for (int i = 0; i < BRLOADER_MAX_COUNT; i++)
            {
                if (!_brLoaders[i].isInLoad)
                    return _brLoaders[i];
            }
            return null;
        }

        /// <summary>
        /// One loader slot: the loader object, a busy flag, and the path it is loading, which is
        /// used to match completions.
        /// </summary>
        class BasicResLoader
        {
            public BasicResLoad resLoad;
            public bool isInLoad;
            public string inLoadResPath; //加载的资源

            public BasicResLoader()
            {
                resLoad = null;
                isInLoad = false;
                inLoadResPath = null;
            }

            public void SetIdle()
            {
                this.isInLoad = false;
                this.inLoadResPath = null;
            }
        }
    }


    ///<summary>
    ///进行相关资源的依赖处理
    ///</summary>
    public class OpTaskDispatcher
    {
        private ResDepender _resDepender;
        private LoadTaskBatch _loadTaskBatch;
        private ResCachePool _cachePool;

        public OpTaskDispatcher(ResDepender depender, LoadTaskBatch batch, ResCachePool pool)
        {
            _resDepender = depender;
            _loadTaskBatch = batch;
            _cachePool = pool;
            // Keyed by the path of each resource whose dependency-driven load is in progress;
            // OnDependTypeResLoaded removes the entry when that load reports back.
            _dependLoadDatas = new Dictionary<string, DependTypeLoadData>();
        }

        /// <summary>
        /// The content type must be defined. A cached item is served or upgraded through
        /// OpCacheResItemTask, and an uncached path starts a dependency walk with no parent.
        /// </summary>
        public void AddTask(LoadParam loadParam)
        {
            XLogger.Assert(loadParam.ricType != RIContentType.RICT_UNDEFINE);

            //cache head
            var cachedResItem = _cachePool.OnlyGetResItem(loadParam.resPath);
            if (cachedResItem == null)//not exsit; to load
            {
                //check depend
                CheckDepend(loadParam, null);
            }
            else
            {
                OpCacheResItemTask(loadParam, cachedResItem);
            }
        }

        /// <summary>
        /// Relies on the enum order of RIContentType, where a higher value means more content. An
        /// error item answers the callback with null, an item at or above the requested type
        /// answers at once, and a lower item queues an upgrade task.
        /// </summary>
        void OpCacheResItemTask(LoadParam loadParam, ResItem resItem)
        {
            var resItemLoadFinished = resItem;
            var riContentType = resItemLoadFinished.GetContentType();
            if (riContentType != RIContentType.RICT_AB_SETERROR)  //load finished
            {
                if (riContentType >= loadParam.ricType)//cache ok; just return
                {
                    if (loadParam.onLoaded != null)
                    {
                        // The reference is added before the callback, so the receiver owns it even
                        // if the callback throws.
                        resItemLoadFinished.AddRef();
                        var result = new LoadResult(resItemLoadFinished, loadParam.param);
                        try
                        {
                            loadParam.onLoaded(result);
                        }
                        catch (System.Exception e)
                        {
                            XLogger.Error("{0}: {1}({2}) run error({3})!", loadParam.resPath, loadParam.onLoaded, loadParam.param, e.Message);
                        }
                    }
                }
                else//(riContentType < loadParam.ricType), 缓存中已有资源，但需要提升资源级别
                {
                    XLogger.Warning("<color=red> {0} cache res need up RICType({1}->{2}) </color>", loadParam.resPath, riContentType, loadParam.ricType);
                    // Registers the upgrade and pushes the task flagged as an upgrade;
                    // DoTaskDispatcher then sets content on the cached item instead of loading
                    // again.
                    ResUpRICTLoadHelper.Instance().AddUpRICTLoadTask(loadParam.resPath, resItemLoadFinished);
                    _loadTaskBatch.PushTask(loadParam, true);
                }
            }
            else if (loadParam.onLoaded != null)
            {
                var result = new LoadResult(null, loadParam.param);
                try
                {
                    loadParam.onLoaded(result);
                }
                catch (System.Exception e)
                {
                    XLogger.Error("{0}: {1}({2}) run error({3})!", loadParam.resPath, loadParam.onLoaded, loadParam.param, e.Message);
                }
            }
        }

        ///<summary>
        ///取消自定义的回调
        ///</summary>
        public void CancelTask(string resPath, ResManager.LoadFinished onLoaded)
        {
            DependTypeLoadData dtLoadData = null;
            _dependLoadDatas.TryGetValue(resPath, out dtLoadData);
            if (dtLoadData == null)
            {
                _loadTaskBatch.CancelTask(resPath, onLoaded);
                return;
            }

            //dependInfo cache has exist; has by load cache top
            List<LoadParam> reqLoadParams = dtLoadData.requestLoadParams;
            if (reqLoadParams != null)
            {
                int rlCount = reqLoadParams.Count;
                // Indices are collected first and then removed from the highest down, so earlier
                // removals do not shift later ones. For example, matches at 1 and 3 are removed as
                // 3, then 1.
                int[] tempCancelList = new int[rlCount];
                int tempCancelCount = 0;
                for (int i = 0; i < rlCount; i++)
                {
                    if (reqLoadParams[i].onLoaded == onLoaded)
                    {
                        tempCancelList[tempCancelCount] = i;
                        tempCancelCount++;
                    }
                }
                for (int i = tempCancelCount - 1; i >= 0; i--)
                {
                    reqLoadParams.RemoveAt(tempCancelList[i]);
                }
            }
        }

        /// <summary>
        /// Tracks one parent waiting on its dependencies. Items fill dependResItems in arrival
        /// order, and curDependResCount counts them; when it reaches dependResCount, the parent is
        /// loaded. With a count of zero, the array stays null.
        /// </summary>
        class DependLoadedData
        {

            public LoadParam upResLoadParam;

            public int dependResCount;
            public ResItem[] dependResItems;
            public int curDependResCount;
            public DependLoadedData(LoadParam up, int dc)
            {
                upResLoadParam = up;
                dependResCount = dc;
                if (dc != 0)
                {
                    dependResItems = new ResItem[dc];
                }
                else
                {
                    dependResItems = null;
                }
                curDependResCount = 0;
            }
        }

        ///<summary>
        ///依赖类资源加载时的数据
        ///</summary>
        class DependTypeLoadData
        {
            public List<DependLoadedData> upDatas;
            public DependLoadedData dnData;

            public List<LoadParam> requestLoadParams;

            public DependTypeLoadData(DependLoadedData up, DependLoadedData dn, LoadParam lp)
            {
                if (up != null)
                {
                    this.upDatas = new List<DependLoadedData>() { up };
                }
                else
                {
                    this.upDatas = null;
                }
                this.dnData = dn;

                if (lp != null)
                {
                    this.requestLoadParams = new List<LoadParam>() { lp };
                }
                else
                {
                    this.requestLoadParams = null;
                }
            }
        }

        /// <summary>
        /// Carries the path through LoadParam.param so that OnDependTypeResLoaded can find the
        /// entry for it.
        /// </summary>
        class DependTypeParam
        {
            public string resPath;
            public DependTypeParam(string p)
            {
                resPath = p;
            }
        }

        Dictionary<string, DependTypeLoadData> _dependLoadDatas;

        /// <summary>
        /// Callback for every load started by CheckDepend. The entry is removed first, so a later
        /// request for the same path starts a new walk or hits the cache. On success, the item gets
        /// its dependency items, fills a slot in each waiting parent, and each outside request is
        /// served through OpCacheResItemTask. On failure, the null result spreads upward to parents
        /// and to requests.
        /// </summary>
        void OnDependTypeResLoaded(LoadResult result)
        {
            var depTypeParam = result.param as DependTypeParam;
            XLogger.Assert(depTypeParam != null);
            DependTypeLoadData dtld = null;
            _dependLoadDatas.TryGetValue(depTypeParam.resPath, out dtld);
            if (dtld != null)
            {
                _dependLoadDatas.Remove(depTypeParam.resPath);

                if (result.item != null)
                {
                    if (dtld.dnData != null)
                    {
                        result.item.SetDependedResItems(dtld.dnData.dependResItems);
                    }
                    if (dtld.upDatas != null)
                    {
                        var upDatasCount = dtld.upDatas.Count;
                        XLogger.Assert(upDatasCount > 0);
                        // The loaded result arrives with one reference, which the first parent
                        // takes; every other parent gets one more reference. For example, three
                        // parents lead to two extra AddRef calls.
                        for (int count = 1; count < upDatasCount; count++)//extern add refs
                        {
                            result.item.AddRef();
                        }
                        for (int upIndex = 0; upIndex < upDatasCount; upIndex++)//依赖资源
                        {
                            var ddData = dtld.upDatas[upIndex];
                            XLogger.Assert(ddData.dependResItems != null && ddData.curDependResCount < ddData.dependResCount);
                            ddData.dependResItems[ddData.curDependResCount] = result.item;
                            ddData.curDependResCount++;

                            // Example: A depends on B and C, and B was cached. The count is 2 and
                            // one slot is filled; when C arrives, the count reaches 2 and A is
                            // pushed to the batch.
                            if (ddData.curDependResCount == ddData.dependResCount)
                            {
                                // If the parent is already in the pool, it is completed through a
                                // recursive call with the cached item instead of being loaded
                                // again.
                                var cachedRes = _cachePool.RequestResItem(ddData.upResLoadParam.resPath);
                                if (cachedRes != null)
                                {
                                    var item = new LoadResult(cachedRes, ddData.upResLoadParam.param);
                                    OnDependTypeResLoaded(item);
                                }
                                else
                                {
                                    _loadTaskBatch.PushTask(ddData.upResLoadParam, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no parent, the reference from the load is dropped here; each
                        // outside request below gets its own reference from OpCacheResItemTask.
                        result.item.ReleaseRef();   //由自己引用
                    }

                    //返回被依赖资源
                    var reqLoadParams = dtld.requestLoadParams;
                    if (reqLoadParams != null)
                    {
                        var  rlCount = reqLoadParams.Count;
                        for (int index = 0; index < rlCount; index++)
                        {
                            try
                            {
                                OpCacheResItemTask(reqLoadParams[index], result.item);
                            }
                            catch (System.Exception e)
                            {
                                XLogger.Error("{0}: {1}({2}) run error({3})!", depTypeParam.resPath, reqLoadParams[index].onLoaded, reqLoadParams[index].param, e.Message);
                            }
                        }
                    }
                }
                else//如果被依赖的资源加载失败；则相关的资源设置为load fail
                {
                    if (dtld.dnData != null)
                    {
                        // Only the dependency items gathered so far are released; slots beyond
                        // curDependResCount were never filled.
                        for (int dnIndex = 0; dnIndex < dtld.dnData.curDependResCount; dnIndex++)
                        {
                            var resItem = dtld.dnData.dependResItems[dnIndex];
                            resItem.ReleaseRef(); //劈开对ResItem的占用
                        }
                    }

                    //load dependOnLoad
                    if (dtld.upDatas != null)
                    {
                        //返回 错误资源
                        var odCount = dtld.upDatas.Count;
                        XLogger.Assert(odCount > 0);
                        for (int odLoadIndex = 0; odLoadIndex < odCount; odLoadIndex++)
                        {
                            var dependData = dtld.upDatas[odLoadIndex];
                            XLogger.Assert(dependData.dependResItems != null && dependData.curDependResCount < dependData.dependResCount);

                            // The items gathered in dependData are released by the parent's own
                            // failure branch, reached through its onLoaded below.

                            if (dependData.upResLoadParam.onLoaded != null)
                            {
                                var item = new LoadResult(null, dependData.upResLoadParam.param);
                                // A parent's onLoaded is OnDependTypeResLoaded itself, so the
                                // failure travels up the chain, one parent at a time.
                                dependData.upResLoadParam.onLoaded(item);
                            }
                        }
                    }

                    //返回 错误资源
                    var reqLoadParams = dtld.requestLoadParams;
                    if (reqLoadParams != null)
                    {
                        var rlCount = reqLoadParams.Count;
                        for (int index = 0; index < rlCount; index++)
                        {
                            try
                            {
                                LoadParam lp = reqLoadParams[index];
                                if (lp.onLoaded != null)
                                {
                                    var item = new LoadResult(null, lp.param);
                                    lp.onLoaded(item);
                                }
                            }
                            catch (System.Exception e)
                            {
                                XLogger.Error("{0}: {1}({2}) run error({3})!", depTypeParam.resPath, reqLoadParams[index].onLoaded, reqLoadParams[index].param, e.Message);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no entry for the path, nobody is waiting on the result, so the reference
                // the load handed over is dropped.
                XLogger.Info("{0} has cancel load", depTypeParam.resPath);
                if (result.item != null)
                {
                    result.item.ReleaseRef();
                }
            }
        }

        /// <summary>
        /// Recursive. A null upData means an outside request; otherwise loadParam is a dependency
        /// load whose waiting parent is upData. If the path already has an entry, the request or
        /// parent joins it instead of loading again. Direct loads skip dependency handling.
        /// </summary>
        void CheckDepend(LoadParam loadParam, DependLoadedData upData)
        {
            DependTypeLoadData dtLoadData = null;
            _dependLoadDatas.TryGetValue(loadParam.resPath, out dtLoadData);
            if (dtLoadData == null)
            {
                if (loadParam.isDirectLoad)
                {
                    _loadTaskBatch.PushTask(loadParam, false);
                    return;
                }
                //check have depend path
                var dependResList = _resDepender.GetResDepList(loadParam.resPath);
                if (dependResList == null)//the cur do not have depend rows
                {
                    // A dependency without dependencies of its own still needs an entry so that
                    // its completion can fill the parent's slot. An outside request without
                    // dependencies is only queued, with its own callback.
                    if (upData != null)
                    {
                        dtLoadData = new DependTypeLoadData(upData, null, null);
                        _dependLoadDatas.Add(loadParam.resPath, dtLoadData);
                    }
                    _loadTaskBatch.PushTask(loadParam, false);
                }
                else
                {
                    //to load dependRes

                    LoadParam curUpDependLoadParam = null;
                    LoadParam rqLoadParam = null;
                    if (upData == null)
                    {
                        //upload self depend loader
                        curUpDependLoadParam = new LoadParam(loadParam);
                        curUpDependLoadParam.onLoaded = OnDependTypeResLoaded;
                        curUpDependLoadParam.param = new DependTypeParam(loadParam.resPath);

                        rqLoadParam = loadParam;
                    }
                    else
                    {
                        curUpDependLoadParam = loadParam;
                    }

                    var dependResCount = dependResList.Count;
                    DependLoadedData newDpData = new DependLoadedData(curUpDependLoadParam, dependResCount);
                    List<string> needLoadDependResPath = new List<string>();
                    for (int depIndex = 0; depIndex < dependResCount; depIndex++)
                    {
                        // Dependencies already in the pool are taken now, through RequestResItem;
                        // only the rest are loaded.
                        var cachedRes = _cachePool.RequestResItem(dependResList[depIndex]);
                        if (cachedRes != null)
                        {
                            newDpData.dependResItems[newDpData.curDependResCount] = cachedRes;
                            newDpData.curDependResCount++;
                        }
                        else
                        {
                            needLoadDependResPath.Add(dependResList[depIndex]);
                        }
                    }

                    dtLoadData = new DependTypeLoadData(upData, newDpData, rqLoadParam);
                    // The entry is registered before recursing, so a dependency that occurs again
                    // further down joins this walk instead of starting another.
                    _dependLoadDatas.Add(loadParam.resPath, dtLoadData);

                    var dependLoadTaskCount = needLoadDependResPath.Count;
                    if (dependLoadTaskCount > 0)
                    {
                        for (int depLoadTaskIndex = 0; depLoadTaskIndex < dependLoadTaskCount; depLoadTaskIndex++)
                        {
                            var dependResPath = needLoadDependResPath[depLoadTaskIndex];
                            // Every dependency is loaded as a cache-backed asset bundle at RICT_AB
                            // content, with the priority of the resource that needs it.
                            var depLoadParam = new LoadParam(dependResPath, OnDependTypeResLoaded, new DependTypeParam(dependResPath), loadParam.loadPrior, BaseResLoadType.BRLT_ABCacheLoad, RIContentType.RICT_AB, false, true);
                            CheckDepend(depLoadParam, newDpData);
                        }
                    }
                    else
                    {
                        // All dependencies were cached, so the resource itself can be queued right
                        // away.
                        _loadTaskBatch.PushTask(curUpDependLoadParam, false);
                    }
                }
            }
            else//dependInfo cache has exist; has by load cache top
            {
                if (upData == null)
                {
                    if (dtLoadData.requestLoadParams == null)
                    {
                        dtLoadData.requestLoadParams = new List<LoadParam>();
                    }
                    dtLoadData.requestLoadParams.Add(loadParam);
                }
                else
                {
                    if (dtLoadData.upDatas == null)
                    {
                        dtLoadData.upDatas = new List<DependLoadedData>();
                    }
                    dtLoadData.upDatas.Add(upData);
                }
            }
        }
    }
}
