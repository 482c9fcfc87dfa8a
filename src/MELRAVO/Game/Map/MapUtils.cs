/*
 * Holds the rectangular bounds of the current map and clamps positions into them. After a map
 * GameObject loads, HandleAfterMapLoaded has the food and grass managers clear and re-collect
 * their data from it. It then reads the bounds from a BoxCollider on the map's Range child. Until
 * that succeeds, both corners are zero, so ClampRangeObjPos pins x and z to 0 for an object with
 * radius 0.
 */
using UnityEngine;
using Zero.ZeroEngine.Base;
using MELRAVO.Game.Base;

namespace MELRAVO.Game.Map
{
    public class MapUtils
    {
        private static readonly MapUtils _instance = new MapUtils();

        private Vector3 _mapRangeMin = Vector3.zero, _mapRangeMax = Vector3.zero;

        private MapUtils() {}

        public static MapUtils Instance
        {
            get { return _instance; }
        }

        public Vector3 GetMapRangeMin()
        {
            return _mapRangeMin;
        }

        public Vector3 GetMapRangeMax()
        {
            return _mapRangeMax;
        }

        public void HandleAfterMapLoaded(GameObject mapGO)
        {
            // 获取地图上的食物信息并收集
            FoodMgr.Instance.ClearFoods();
            FoodMgr.Instance.CollectFixedFoods(mapGO);
            FoodMgr.Instance.CollectFoodZones(mapGO);
            // 获取地图上的草丛信息并收集
            GrassMgr.Instance.ClearGrasses();
            GrassMgr.Instance.CollectGrassZones(mapGO);
            // 获取地图矩形范围
            LoadRangeInfo(mapGO);
        }

        /// <summary>
        /// Clamps x and z so that a circle of the object's radius stays inside the bounds. A null
        /// rangeObj counts as radius 0, and y is left as it is. pos is changed in place and also
        /// returned. Example: min.x -10, max.x 10, radius 1 and pos.x 12 give 9.
        /// </summary>
        public Vector3 ClampRangeObjPos(ICircleRange rangeObj, ref Vector3 pos)
        {
            float radius = 0.0f;
            if (null != rangeObj) {
                radius = rangeObj.radius;
            }
            // 相应范围之外，自动裁剪
            pos.x = Mathf.Clamp(pos.x, _mapRangeMin.x + radius, _mapRangeMax.x - radius);
            pos.z = Mathf.Clamp(pos.z, _mapRangeMin.z + radius, _mapRangeMax.z - radius);

            return pos;
        }

        private void LoadRangeInfo(GameObject mapGO)
        {
            Transform rangeTransform = mapGO.transform.Find("Range");
            if (null == rangeTransform) {
                _mapRangeMin = Vector3.zero;
                _mapRangeMax = Vector3.zero;
                XLogger.Error("Can't find [Range] node in mapGO, ranges are setting to zero.");
                return;
            }

            BoxCollider boxCol = rangeTransform.GetComponent<BoxCollider>();
            if (null == boxCol) {
                _mapRangeMin = Vector3.zero;
                _mapRangeMax = Vector3.zero;
                XLogger.Error("Can't find [BoxCollider] node in [Range] node, ranges are setting to zero.");
                return;
            }

            // The bounds are read before the collider is disabled, because a disabled collider
            // reports empty bounds.
            _mapRangeMin = boxCol.bounds.min;
            _mapRangeMax = boxCol.bounds.max;

            boxCol.enabled = false;

            XLogger.Warning("Map range, min: {0}, max: {1}", _mapRangeMin, _mapRangeMax);
        }
    }
}
