/*
 * A ResItem tracks one loaded resource: a reference count, the last request time and the items it
 * depends on, plus a BaseContent that wraps the loaded object. Counting is transitive. AddRef,
 * ReleaseRef and RequestUse walk the dependency array recursively, so a dependency is counted once
 * for each path that leads to it. ResSet picks the content class from the requested type and hands
 * it the loaded object. The result then passes through ContentSetFinished to the caller's callback
 * with the ResSetParam, whose resItem is cleared on failure.
 */
using UnityEngine;

namespace Zero.ZeroEngine.Base
{
	/// <summary>
	/// Carries a load request's target item, path and content type through ResSet; the completion
	/// callback receives this same instance back.
	/// </summary>
	public class ResSetParam
	{
		public ResItem resItem;
		public string resPath;
		public RIContentType ricType;
		public bool isUpRICTypeLoad;
		
		public ResSetParam(ResItem ri, string rp, RIContentType rict, bool up){
			resItem = ri;
			resPath = rp;
			ricType = rict;
			isUpRICTypeLoad = up;
		}
	}

	public class ResItem
	{
        private int _refCount;
        private float _requestTime;
        /// <summary>
        /// Items this one depends on. Each receives one reference when the array is set and gets it
        /// back in Destroy.
        /// </summary>
        private ResItem[] _dependedResItems;

        public int refCount { get { return _refCount; } }
        public float requestTime { get { return _requestTime; } }

        /// <summary>
        /// Example: A depends on B, and B depends on C. Setting A's array to hold B calls B.AddRef,
        /// which raises both B and C by one. This item's own count is not touched.
        /// </summary>
        public void SetDependedResItems(ResItem[] dependedResItems)
        {
            _dependedResItems = dependedResItems;
            if (_dependedResItems != null)
            {
                int len = _dependedResItems.Length;
                for (int i = 0; i < len; i++)
                {
                    _dependedResItems[i].AddRef();
                }
            }
        }

        /// <summary>
        /// Works like AddRef, but also stamps the current real time on this item and on every item
        /// below it.
        /// </summary>
        public void RequestUse()
        {
            _refCount++;
            _requestTime = TimeHelper.curRealtime;
            if(_dependedResItems != null)
            {
                int len = _dependedResItems.Length;
                for(int i = 0; i < len; i++)
                {
                    _dependedResItems[i].RequestUse();
                }
            }
        }

        public void AddRef()
        {
            _refCount++;
            if(_dependedResItems != null)
            {
                int len = _dependedResItems.Length;
                for(int i = 0; i < len; i++)
                {
                    _dependedResItems[i].AddRef();
                }
            }
        }
        
        public void ReleaseRef(){
            _refCount--;
            if(_dependedResItems != null)
            {
                int len = _dependedResItems.Length;
                for(int i = 0; i < len; i++)
                {
                    _dependedResItems[i].ReleaseRef();
                }
            }
        }

        /// <summary>
        /// Changes only this item's count and leaves its dependencies untouched, unlike AddRef and
        /// ReleaseRef.
        /// </summary>
        public void AddRefSelf()
        {
            _refCount++;
        }

        public void ReleaseRefSelf()
        {
            _refCount--;
        }
        
        public void UpdateRequestTime()
        {
            _requestTime = TimeHelper.curRealtime;
            if (_dependedResItems != null)
            {
                int len = _dependedResItems.Length;
                for (int i = 0; i < len; i++)
                {
                    _dependedResItems[i].UpdateRequestTime();
                }
            }
        }

        private BaseContent _content;
        private ResSetParam _rsParam;
        private ResSetFinished _onResSetted;

        public BaseContent content
        {
            get{
               return _content;
            }
        }

        public Object basicRes
        {
            get{
                if(_content != null){
                    return _content.GetBasicRes();
                }else{
                    return null;
                }
            }
        }

        public Object res
        {
            get{
                if(_content != null){
                    return _content.GetObj();
                }else{
                    return null;
                }
            }
        }

        public RIContentType GetContentType()
        {
            if(_content != null){
                return _content.contentType;
            }
            return RIContentType.RICT_UNDEFINE;
        }

        public void ResSet(Object obj, ResSetParam rsParam, ResSetFinished onResSetted)
		{
            // The previous content receives UpdateStop and is then dropped; it is not destroyed
            // here.
            if (_content != null)
            {
                _content.UpdateStop();
                _content = null;
            }

            _rsParam = rsParam;
            _onResSetted = onResSetted;            

            RIContentType ricType = _rsParam.ricType;
            // Only these four types have a content class here. Any other value leaves _content
            // null and takes the error branch.
            switch (ricType)
            {
                case RIContentType.RICT_RESOBJ:
                    {
                        _content = new ResObjContent();
                        break;
                    }
                case RIContentType.RICT_AB:
                    {
                        _content = new ABContent();
                        break;
                    }
                case RIContentType.RICT_AB_RESOBJ:
                    {
                        _content = new ABResObjContent();
                        break;
                    }
                case RIContentType.RICT_AB_ASYNC_RESOBJ:
                    {
                        _content = new ABAsyncResObjContent();
                        break;
                    }
            }

            if (_content != null)
            {
                // ContentSetFinished may run before this call returns, for the synchronous
                // contents, or later from a coroutine, for the asynchronous bundle content.
                _content.BasicResSet(_rsParam.resPath, obj, ContentSetFinished);
            }
            else
            {
                XLogger.Error("ResSet({0}) ricType({1}, {2}) Error", _rsParam.resPath, _rsParam.ricType, _rsParam.isUpRICTypeLoad);

                XLogger.Error("{0} _content is null, delete load resource", rsParam.resPath);                
                // The loaded object is released so it is not left without an owner. Bundles are
                // unloaded together with everything loaded from them, and plain assets are
                // unloaded. GameObjects and Components are left alone, since Resources.UnloadAsset
                // does not accept them.
                if(obj is AssetBundle)
                {
                    (obj as AssetBundle).Unload(true);
                }
                else if(!(obj is GameObject) && !(obj is Component))
                {
                    Resources.UnloadAsset(obj);
                }                                
                ContentSetFinished(false);                
            }                     
        }

        private void ContentSetFinished(bool setResult)
        {
            if(!setResult)
            {
                // A null resItem in the param is how the callback learns that the set failed.
                _rsParam.resItem = null;
            }
            XLogger.Assert(_onResSetted != null);
            _onResSetted(_rsParam);
            // These fields are cleared after the callback returns, so a later ResSet starts fresh.
            _rsParam = null;
            _onResSetted = null;
        }

        public virtual void Destroy()
        {
            // Gives back the reference that SetDependedResItems took, recursively down the
            // dependency chain. This item's own count is not changed.
            if(_dependedResItems != null)
            {
                int len = _dependedResItems.Length;
                for(int i = 0; i < len; i++)
                {
                    _dependedResItems[i].ReleaseRef();
                }
            }

            if (_content != null)
            {
               _content.Destroy();                
                _content = null;                
            }
        }
    }
}
