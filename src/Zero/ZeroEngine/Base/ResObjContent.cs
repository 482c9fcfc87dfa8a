/*
 * Wraps an object loaded directly, such as from Resources, exposing it unchanged and reporting
 * success before BasicResSet returns. Destroy unloads it through Resources.UnloadAsset only when
 * it is neither a GameObject nor a Component; those are simply dropped.
 */
using UnityEngine;

namespace Zero.ZeroEngine.Base {    
	public class ResObjContent : BaseContent
    {
        public ResObjContent()
        {
            _basicRes = null;
            _contentType = RIContentType.RICT_RESOBJ;
        }
        
        public override void BasicResSet(string resPath, Object basicRes, BasicResSetFinished brsCallback)
        {
            base.BasicResSet(resPath, basicRes, brsCallback);
            _brsCallback(true);
        }

        public override void Destroy()
        {
            if(_basicRes != null)
            {
                GameObject go = _basicRes as GameObject;
                if(go == null)
                {
                    Component com = _basicRes as Component;
                    if (com == null)
                    {
                        Resources.UnloadAsset(_basicRes);
                    }                    
                }
                _basicRes = null;
            }
        }
	}
}
