/*
 * Base of the content wrappers a ResItem holds. It records the resource path, the raw loaded
 * object and the completion callback, and by default exposes that raw object as the usable one.
 * Subclasses set their content type in the constructor. They override BasicResSet to extract what
 * they need and call _brsCallback, and override Destroy to free what they own.
 */
using UnityEngine;

namespace Zero.ZeroEngine.Base {
	public class BaseContent
    {
        protected string _resPath;
        protected Object _basicRes;
        protected RIContentType _contentType;

        protected BasicResSetFinished _brsCallback;

        public BaseContent() {
            _basicRes = null;
        }

        public virtual void BasicResSet(string resPath, Object basicRes, BasicResSetFinished brsCallback)
        {
            _resPath = resPath;
            _basicRes = basicRes;
            _brsCallback = brsCallback;
        }

        public string resPath
        {
            get { return _resPath; }
        }

        public RIContentType contentType
        {
            get { return _contentType; }
        }

        public Object GetBasicRes()
        {
            return _basicRes;
        }

        public virtual Object GetObj()
        {
            return _basicRes;
        }
		
		public virtual void Destroy()
        {
            _basicRes = null;
        }

        /// <summary>
        /// Empty hook; ResItem.ResSet calls it on the previous content before replacing it.
        /// </summary>
        public virtual void UpdateStop()
        {

        }
	}
}
