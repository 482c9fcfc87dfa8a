/*
 * Takes the main asset out of a loaded AssetBundle synchronously and reports success before
 * BasicResSet returns. After extraction the bundle is unloaded with false, which keeps the asset.
 * If other resources depend on this one, the bundle stays held in _ab until Destroy instead.
 * Destroy releases the asset according to its kind, then unloads any bundle still held.
 */
using UnityEngine;

namespace Zero.ZeroEngine.Base {
	public class ABResObjContent : BaseContent
    {
        protected AssetBundle _ab;
        protected Object _mainAsset;

        public ABResObjContent()
        {
            _basicRes = null;
            _ab = null;
            _mainAsset = null;

            _contentType = RIContentType.RICT_AB_RESOBJ;
        }


        public override void BasicResSet(string resPath, Object basicRes, BasicResSetFinished brsCallback)
        {
            base.BasicResSet(resPath, basicRes, brsCallback);
            _ab = _basicRes as AssetBundle;
            XLogger.Assert(_ab != null);
            _mainAsset = _ab.GetMainAsset();
            // The callback below still reports true even when the main asset is null; only this
            // assert flags it.
            XLogger.Assert(_mainAsset != null);

            if (!ResManager.Instance.resDepender.IsDependedRes(resPath))
            {
                if(_ab != null)
                {
                    _ab.Unload(false);
                    _ab = null;
                }
            }
            _brsCallback(true);
        }   
        
        public override Object GetObj()
        {
            return _mainAsset;
        }

        public override void Destroy()
        {
            if(_mainAsset != null)
            {
                // 销毁实际对的Res资源
                GameObject go = _mainAsset as GameObject;
                if (go != null)
                {
                    // GameObjects and Components are destroyed with allowDestroyingAssets set to
                    // true. Resources.UnloadAsset is used only for other asset types, since it
                    // does not accept GameObjects or Components.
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

            if(_ab != null)
            {
                // 销毁ab包，ab包的主要依赖内容内嵌在其中
                _ab.Unload(true);
                _ab = null;
            }

            _mainAsset = null;
            _basicRes = null;
        }        
	}
}
