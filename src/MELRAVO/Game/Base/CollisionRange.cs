/*
 * Exposes the circle-range component of an object for collision checks and tells listeners when
 * that object is destroyed.
 */
using UnityEngine;

namespace MELRAVO.Game.Base
{
    public class CollisionRange : MonoBehaviour
    {
        private ICircleRange _ir;

        public Transform rangeObj;

        public int permeability;

        public delegate void DestroyHandler(CollisionRange ccMotion);
        public DestroyHandler onDestroyed;

        public ICircleRange iradius
        {
            get { return _ir; }
        }

        void Awake()
        {
            if(null == rangeObj)
            {
                rangeObj = gameObject.transform;
            }
            // Without an assigned rangeObj, the search uses this object's own transform;
            // SetRangeObj can replace the result later.
            _ir = rangeObj.GetComponent(typeof(ICircleRange)) as ICircleRange;
        }

        public void SetRangeObj(ICircleRange ir)
        {
            _ir = ir;
        }

        void OnDestroy()
        {
            if (null != onDestroyed)
            {
                onDestroyed(this);
            }
        }
    }
}
