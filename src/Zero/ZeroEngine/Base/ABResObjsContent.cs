/*
 * Loads every asset of a bundle at once with LoadAllAssets and exposes the first one as the
 * content object. As with the single-asset variant, the bundle is kept only when other resources
 * depend on this one, and the callback fires before BasicResSet returns. Destroy walks the whole
 * array, releasing each object according to its kind and clearing its slot, then unloads any
 * bundle still held.
 */
using UnityEngine;

namespace Zero.ZeroEngine.Base
{
    public class ABResObjsContent : BaseContent
    {
        protected AssetBundle _ab;
        protected Object[] _objs;

        public ABResObjsContent()
        {
            _basicRes = null;
            _ab = null;
            _objs = null;

            _contentType = RIContentType.RICT_AB_RESOBJLIST;
        }

        public override void BasicResSet(string resPath, Object basicRes, BasicResSetFinished brsCallback)
        {
            base.BasicResSet(resPath, basicRes, brsCallback);
            _ab = _basicRes as AssetBundle;
            XLogger.Assert(_ab != null);
            _objs = _ab.LoadAllAssets();
            XLogger.Assert(_objs != null);

            if (!ResManager.Instance.resDepender.IsDependedRes(resPath))
            {
                if (_ab != null)
                {
                    _ab.Unload(false);
                    _ab = null;
                }
            }
            _brsCallback(true);
        }

        public override Object GetObj()
        {
            // Precondition: the array holds at least one element. Which asset counts as first is
            // simply the order LoadAllAssets returned.
            return _objs[0];
        }

        public override void Destroy()
        {
            // Must run after BasicResSet, because _objs is read here without a null check.
            int len = _objs.Length;
            for(int i = 0; i < len; i++)
            {
                Object curO = _objs[i];
                if(curO != null)
                {
                    GameObject go = curO as GameObject;
                    if(go != null)
                    {
                        Object.DestroyImmediate(go, true);
                    }
                    else
                    {
                        Component com = curO as Component;
                        if(com == null)
                        {
                            Resources.UnloadAsset(curO);
                        }
                        else
                        {
                            Object.DestroyImmediate(com, true);
                        }
                    }
                }
                // Null slots are skipped when releasing but are still cleared.
                _objs[i] = null;
            }

            if(_ab != null)
            {
                _ab.Unload(true);
                _ab = null;
            }
            _objs = null;

            _basicRes = null;
        }
    }
}
