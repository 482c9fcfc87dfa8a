/*
 * Holds a loaded AssetBundle as it is, with no asset extracted. BasicResSet reports success before
 * it returns, and Destroy unloads the bundle with true, which also unloads every object already
 * loaded from it.
 */
using UnityEngine;

namespace Zero.ZeroEngine.Base {
	public class ABContent : BaseContent
    {
        protected AssetBundle _ab;
        public ABContent()
        {
            _basicRes = null;
            _contentType = RIContentType.RICT_AB;
            _ab = null;
        }

        public override void BasicResSet(string resPath, Object basicRes, BasicResSetFinished brsCallback)
        {
            base.BasicResSet(resPath, basicRes, brsCallback);
            _ab = _basicRes as AssetBundle;
            XLogger.Assert(_ab != null);
            _brsCallback(true);
        }

        public override void Destroy()
        {
            if(null != _ab)
            {
                // 销毁ab包，ab包的主要依赖内容内嵌在其中
                _ab.Unload(true);
                _ab = null;
            }
            _basicRes = null;
        }
	}
}
