/*
 * Loaders that each fetch one resource inside a coroutine run by CoroutineHelper. BeginLoad starts
 * DoLoad, which hands off to the subclass's DoLoadInner. That method fetches the object through
 * WWW, the download cache or Resources. It passes the object, or null on failure, to
 * CallOnLoadedDelegate, which calls whichever of the two callback shapes was supplied. The base
 * DoLoadInner only waits one frame and reports nothing.
 */
using System.Collections;
using UnityEngine;

namespace Zero.ZeroEngine.Base
{
    public class BasicResLoad
    {
        /// <summary>
        /// One slot per loader instance, set by the param overload of BeginLoad and read only when
        /// the callback fires. A second param load on the same instance, started before the first
        /// finishes, replaces the value the first one reports.
        /// </summary>
        protected object _param;

        public BaseResLoadType curBRLType
        {
            get { return _curBRLType; }
        }
        protected BaseResLoadType _curBRLType = BaseResLoadType.BRLT_Undefined;

        public BasicResLoad() { }

        public virtual Coroutine BeginLoad(string resPath, ResManager.SimLoadFinished onLoaded)
        {
            XLogger.Assert(!string.IsNullOrEmpty(resPath));            
            return CoroutineHelper.Instance.StartCoroutine(ResManagerConfig.coroutineName, DoLoad(resPath, onLoaded));
        }

        public virtual Coroutine BeginLoad(string resPath, ResManager.SimLoadWithParamFinished onLoadedWithParam, object param)
        {
            _param = param;
            XLogger.Assert(!string.IsNullOrEmpty(resPath));            
            return CoroutineHelper.Instance.StartCoroutine(ResManagerConfig.coroutineName, DoLoad(resPath, onLoadedWithParam));
        }

        protected IEnumerator DoLoad(string resPath, ResManager.SimLoadFinished onLoaded)
        {
            return DoLoadInner(resPath, onLoaded);
        }

        protected IEnumerator DoLoad(string resPath, ResManager.SimLoadWithParamFinished onLoadedWithParams)
        {
            return DoLoadInner(resPath, onLoadedWithParams);
        }

        /// <summary>
        /// Chooses the callback shape by its runtime type. Anything that is not a SimLoadFinished
        /// is treated as the param form and receives _param.
        /// </summary>
        protected void CallOnLoadedDelegate(Object asset, System.Delegate onLoadedDelegate)
        {
            if (onLoadedDelegate is ResManager.SimLoadFinished)
            {
                ResManager.SimLoadFinished onLoaded = onLoadedDelegate as ResManager.SimLoadFinished;
                onLoaded(asset);
            }
            else
            {
                XLogger.Assert(onLoadedDelegate is ResManager.SimLoadWithParamFinished);
                ResManager.SimLoadWithParamFinished onLoadedWithParams = onLoadedDelegate as ResManager.SimLoadWithParamFinished;
                onLoadedWithParams(asset, _param);
            }
        }

        /// <summary>
        /// The default body yields once and never calls the callback; subclasses replace it.
        /// </summary>
        protected virtual IEnumerator DoLoadInner(string resPath, System.Delegate onLoadedDelegate)
        {
            yield return null;
        }
    }

    public class ABResCacheLoad : BasicResLoad
    {
        public ABResCacheLoad()
        {
            _curBRLType = BaseResLoadType.BRLT_ABCacheLoad;
        }

        protected override IEnumerator DoLoadInner(string resPath, System.Delegate onLoadedDelegate)
        {
            string realPath = ResManagerConfig.GetRealPath(resPath);
            int ver = ResManager.Instance.resVersion.GetResVer(ResManagerConfig.GetRelativePath(resPath));

            Object asset = null;
            using (WWW www = ver == -1 ? new WWW(realPath) : WWW.LoadFromCacheOrDownload(realPath, ver))
            {
                yield return www;
                if (www.error == null)
                {
                    asset = www.assetBundle as Object;
                }
                else
                {
                    // On error, asset stays null and the callback still fires, so callers see a
                    // failure as a null object.
                    XLogger.Error("www load {0} error: {1}", realPath, www.error);
                }
                
                www.Dispose();                
            }
            CallOnLoadedDelegate(asset, onLoadedDelegate);
        }
    }

    public class ABResLoad : BasicResLoad
    {
        public ABResLoad()
        {
            _curBRLType = BaseResLoadType.BRLT_ABLoad;
        }

        protected override IEnumerator DoLoadInner(string resPath, System.Delegate onLoadedDelegate)
        {
            string realPath = ResManagerConfig.GetRealPath(resPath);

            Object asset = null;
            using(WWW www = new WWW(realPath))
            {
                yield return www;
                if(www.error == null)
                {
                    asset = www.assetBundle as Object;
                }
                else
                {
                    XLogger.Error("www load {0} error: {1}", realPath, www.error);
                }
                www.Dispose();
            }
            CallOnLoadedDelegate(asset, onLoadedDelegate);
        }
    }

    public class ResourceResLoad : BasicResLoad
    {
        public ResourceResLoad()
        {
            _curBRLType = BaseResLoadType.BRLT_ResourceLoad;
        }

        protected override IEnumerator DoLoadInner(string resPath, System.Delegate onLoadedDelegate)
        {
            string realPath = ResManagerConfig.GetRealPath(resPath);
            // A missing resource gives a null asset, which is passed to the callback the same way.
            ResourceRequest rr = Resources.LoadAsync(realPath);
            yield return rr;
            Object asset = rr.asset as Object;
            CallOnLoadedDelegate(asset, onLoadedDelegate);
        }
    }
}
