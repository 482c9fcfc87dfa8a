/*
 * Holds the settings for one resource load request: the path, base load type, content type,
 * priority, direct-load and cache flags, the completion callback and an untyped caller value. The
 * main constructor defaults to a normal-priority, cached, non-direct async resource-object load.
 * The copy constructor copies each field, so the copy shares the same callback and param
 * references. Two factory methods preset common combinations.
 */
using UnityEngine;

namespace Zero.ZeroEngine.Base
{
    public class LoadParam
    {//加载参数
        public string resPath;
        public BaseResLoadType brType;
        public bool isDirectLoad;
        public bool isNeedCache;
        public RIContentType ricType;
        public ResManager.LoadFinished onLoaded;
        public object param;
        public LoadPriority loadPrior;
        public LoadParam(string rp, ResManager.LoadFinished f, object p = null, 
            LoadPriority pr = LoadPriority.Normal, 
            BaseResLoadType brt = BaseResLoadType.BRLT_ABCacheLoad, 
            RIContentType rict = RIContentType.RICT_AB_ASYNC_RESOBJ, 
            bool directLoad = false, bool needCache = true)
        {
            resPath = rp;
            brType = brt;
            isDirectLoad = directLoad;
            isNeedCache = needCache;
            ricType = rict;
            onLoaded = f;
            param = p;
            loadPrior = pr;
        }
        public LoadParam(LoadParam oth)
        {
            resPath = oth.resPath;
            brType = oth.brType;
            isDirectLoad = oth.isDirectLoad;
            isNeedCache = oth.isNeedCache;
            ricType = oth.ricType;
            onLoaded = oth.onLoaded;
            param = oth.param;
            loadPrior = oth.loadPrior;
        }
        public static LoadParam UINormalLoadParam(string rp, ResManager.LoadFinished f, object p = null)
        {
            // UI preset: high priority and direct load, with needCache left true.
            LoadParam ret = new LoadParam(rp,f, p, LoadPriority.High, BaseResLoadType.BRLT_ABCacheLoad, RIContentType.RICT_AB_ASYNC_RESOBJ, true);
            return ret;
        }
        public static LoadParam ABLoadParam(string rp, ResManager.LoadFinished f, object p = null)
        {
            // Plain bundle preset: normal priority, RICT_AB content, not direct, still cached.
            LoadParam ret = new LoadParam(rp, f, p, LoadPriority.Normal, BaseResLoadType.BRLT_ABCacheLoad, RIContentType.RICT_AB, false);
            return ret;
        }
    }
}
