/*
 * Wraps a loaded AssetBundle and takes its main asset out asynchronously. BasicResSet keeps the
 * bundle and starts ABLoadAsync as a coroutine on the shared coroutine helper. When that load
 * completes, the coroutine stores the asset and reports the result through the callback the base
 * class stored. It then unloads the bundle unless other resources depend on it. Destroy checks
 * whether the coroutine is still pending to decide whether there is a loaded asset to release.
 */
using System.Collections;
using UnityEngine;

namespace Zero.ZeroEngine.Base {
	public class ABAsyncResObjContent : BaseContent
    {
        protected AssetBundle _ab;
        protected Object _mainAsset;

        /// <summary>
        /// Non-null only while ABLoadAsync is pending. The coroutine clears it itself on
        /// completion, which is how Destroy tells a finished load from one still in flight.
        /// </summary>
        private Coroutine _curCoroutine;

        public ABAsyncResObjContent()
        {
            _basicRes = null;
            _ab = null;
            _mainAsset = null;
            _curCoroutine = null;

            _contentType = RIContentType.RICT_AB_ASYNC_RESOBJ;
        }

        public override void BasicResSet(string resPath, Object basicRes, BasicResSetFinished brsCallback)
        {
            base.BasicResSet(resPath, basicRes, brsCallback);
            _ab = _basicRes as AssetBundle;
            XLogger.Assert(_ab != null);

            // The callback is not called here; it fires later from ABLoadAsync, so callers cannot
            // expect the asset to be ready when this returns.
            _curCoroutine = CoroutineHelper.Instance.StartCoroutine(ResManagerConfig.coroutineName, ABLoadAsync(resPath));
        }

        public override Object GetObj()
        {
            return _mainAsset;
        }		

        public override void Destroy()
        {
            // 如果设置了异步加载协程，则直接销毁协程，其结果会自动销毁
            if(_curCoroutine == null)
            {
                if (_mainAsset != null)
                {
                    // 销毁实际对的Res资源
                    GameObject go = _mainAsset as GameObject;
                    if(go != null)
                    {
                        Object.DestroyImmediate(go, true);
                    }
                    else
                    {
                        Component com = _mainAsset as Component;
                        if(com == null)
                        {
                            Resources.UnloadAsset(_mainAsset);
                        }
                        else
                        {
                            Object.DestroyImmediate(com, true);
                        }
                    }
                }
            }
            else
            {
                // Once the coroutine is stopped, the completion callback is never invoked for this
                // content.
                CoroutineHelper.Instance.StopCoroutine(ResManagerConfig.coroutineName, _curCoroutine);
                _curCoroutine = null;
            }

            if (_ab != null)
            {
                // 销毁ab包，ab包的主要依赖内容内嵌在其中
                _ab.Unload(true);
                _ab = null;
            }

            _mainAsset = null;
            _basicRes = null;
        }

        private IEnumerator ABLoadAsync(string resPath)
        {
            string assetName = ResManager.Instance.resVersion.GetMainAssetName(resPath);
            AssetBundleRequest abr = _ab.LoadAssetAsync(assetName, typeof(Object));
            yield return abr;
            // Cleared before the callback runs, so a Destroy triggered from inside the callback
            // takes the branch that releases _mainAsset.
            _curCoroutine = null;
            _mainAsset = abr.asset;

            if (_mainAsset != null)
            {
                _brsCallback(true);
            }
            else
            {
                // If LoadAssetAsync gave nothing, the bundle's main asset is fetched synchronously
                // instead, and whether that is null decides the reported result.
                XLogger.Warning("{0}-{1} ABLoadAsync failed, direct use AB mainAsset", resPath, assetName);
                _mainAsset = _ab.GetMainAsset();
                _brsCallback(_mainAsset != null);
            }
            // A bundle that other resources depend on stays held in _ab until Destroy. Otherwise
            // Unload(false) frees the bundle data while keeping the asset already loaded from it.
            if(!ResManager.Instance.resDepender.IsDependedRes(resPath))
            {
                if(_ab != null)
                {
                    _ab.Unload(false);
                    _ab = null;
                }
            }
        }
	}
}
