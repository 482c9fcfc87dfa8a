/*
 * Circle-based collision helpers for players on a flat map. CalCollisionRect fills a per-player
 * table of CollisionRangeData from pooled structs and returns the map-space box enclosing every
 * player's collision circle. DrawCollisionRect outlines such a box for debugging.
 * IsRectAndCircleOverlaps tests a box against a circle, and the two CheckRangesCollision overloads
 * decide whether two circles collide, with a permeability percentage letting them overlap partway
 * first. The box-circle test writes three shared static scratch vectors.
 */
using System.Collections.Generic;
using MELRAVO.Game.Base;
using MELRAVO.Game.Role.Player;

namespace MELRAVO.Game.Utils
{
    // 注意该类非继承thisClass，而是要重写部分接口
    public struct CollisionRangeData : IInst
    {
        /// <summary>
        /// A value type holding one circle and its bounding square; being a struct, each copy
        /// carries its own values.
        /// </summary>
        public UnityEngine.Vector2 center;
        public float radius; // 取得CollisionRange r为max(r.x,r.y)
        public int permeability;

        private UnityEngine.Rect _rect;

        public UnityEngine.Rect rect { get { return _rect; } }

        /// <summary>
        /// Hooks required by IInst; nothing needs resetting because SetData overwrites every field.
        /// </summary>
        public void OnBeforeBeingUsed()
        {
        }
        public void OnAfterBeingUsed()
        {
        }

        public void SetData(UnityEngine.Vector2 c, float r, int p)
        {
            center = c;
            radius = r;
            permeability = p;

            // Example: c (2,3) and r 1 give a rect at x 1, y 2 with width and height 2.
            _rect = new UnityEngine.Rect(c.x - r, c.y - r, 2*r, 2*r);
        }
    }

    // 资源池容器大小无上限
    public class CollisionUtils : UnityEngine.MonoBehaviour
    {
        private static InstListPool<CollisionRangeData> _crdPool = new InstListPool<CollisionRangeData>(0);

        // 计算碰撞矩形时，视野内全部玩家视野离摄像机最远距离
        public static UnityEngine.Rect CalCollisionRect(Dictionary<PlayerCollisionDetection, Player> playerDict, ref Dictionary<Player, CollisionRangeData> crdDict)
        {
            // Cleared first so the table holds only this call's players.
            crdDict.Clear();

            // On an empty dictionary, or one with no collision ranges, these starting extremes
            // remain, and the returned Rect has xMin float.MaxValue and xMax float.MinValue.
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            using (var enumerator = playerDict.GetEnumerator())
            {
                // Counts only players that have a range, so each gets a distinct pool slot.
                int j = 0;
                while (enumerator.MoveNext())
                {
                    // 该碰撞矩形和玩家位置无关
                    Player player = enumerator.Current.Value;
                    CollisionRange cr = player.collisionRange;

                    if (null != cr)
                    {
                        CollisionRangeData crd = _crdPool.GetInst(j);
                        UnityEngine.Vector2 c = cr.iradius.center;
                        crd.SetData(c, cr.iradius.radius, cr.permeability);
                        // crd is a struct, so the dictionary keeps a copy holding the values just
                        // set; Add throws if the same Player appears twice.
                        crdDict.Add(player, crd);

                        float r = crd.radius;
                        UnityEngine.Vector3 lpos = player.transform.localPosition; // 玩家相对地图容器的位置
                        // The box uses localPosition x and z, not the range center. Example: lpos
                        // (5,0,2) and r 1 give x 4 to 6 and y 1 to 3.
                        float _minX = lpos.x - r, _minY = lpos.z - r, _maxX = lpos.x + r, _maxY = lpos.z + r;

                        if (minX > _minX)
                            minX = _minX;
                        if (minY > _minY)
                            minY = _minY;
                        if (maxX < _maxX)
                            maxX = _maxX;
                        if (maxY < _maxY)
                            maxY = _maxY;
                        j++;
                    }
                }
            }

            return UnityEngine.Rect.MinMaxRect(minX, minY, maxX, maxY);
        }

        public static void DrawCollisionRect(UnityEngine.Rect rect)
        {
            // Rect x and y map to world x and z at height zero; Debug.DrawLine shows each line for
            // one frame.
            UnityEngine.Vector3 p1pos = new UnityEngine.Vector3(rect.xMin, 0, rect.yMin);
            UnityEngine.Vector3 p2pos = new UnityEngine.Vector3(rect.xMax, 0, rect.yMin);
            UnityEngine.Vector3 p3pos = new UnityEngine.Vector3(rect.xMin, 0, rect.yMax);
            UnityEngine.Vector3 p4pos = new UnityEngine.Vector3(rect.xMax, 0, rect.yMax);
            UnityEngine.Debug.DrawLine(p1pos, p2pos, UnityEngine.Color.red);
            UnityEngine.Debug.DrawLine(p2pos, p4pos, UnityEngine.Color.red);
            UnityEngine.Debug.DrawLine(p4pos, p3pos, UnityEngine.Color.red);
            UnityEngine.Debug.DrawLine(p3pos, p1pos, UnityEngine.Color.red);
        }

        public static bool IsRectAndCircleOverlaps(UnityEngine.Rect rect, ICircleRange cr)
        {
            UnityEngine.Vector2 rectCenter = rect.center;
            UnityEngine.Vector2 crCenter = cr.center;
            float r = cr.radius;

            // Folds the circle center into one quadrant of the box. The method writes shared
            // static vectors, so calls must not overlap across threads.
            _v.x = UnityEngine.Mathf.Abs(crCenter.x - rectCenter.x);
            _v.y = UnityEngine.Mathf.Abs(crCenter.y - rectCenter.y);
            _h.x = rect.max.x - rectCenter.x;
            _h.y = rect.max.y - rectCenter.y;

            // How far the circle center lies outside the box on each axis, clamped below to zero
            // when inside.
            _u.x = _v.x - _h.x;
            _u.y = _v.y - _h.y;

            if (_u.x < 0)
            {
                _u.x = 0;
            }
            if (_u.y < 0)
            {
                _u.y = 0;
            }

            float p = UnityEngine.Vector2.Dot(_u, _u);
            float d = r * r;
            // Example: box center (0,0) with half size (1,1) and circle (3,0) with r 2. This gives
            // u (2,0) and p 4 against d 4, so the result is true; touching counts.
            return p <= d;
        }

        public static bool CheckRangesCollision(CollisionRange cr1, CollisionRange cr2)
        {
            ICircleRange c1 = cr1.iradius;
            ICircleRange c2 = cr2.iradius;

            // Uses the circles' own centers, not player positions.
            float d = UnityEngine.Vector2.Distance(c1.center, c2.center);
            float maxDistance = c1.radius + c2.radius;

            // two players is far away
            if (d > maxDistance)
            {
                return false;
            }

            float minDistance = UnityEngine.Mathf.Abs(c1.radius - c2.radius);
            float p = UnityEngine.Mathf.Min(cr1.permeability, cr2.permeability); // 相对诱明度(渗透率)
            // Collision distance = min + (max - min) * (100 - p) / 100, scaled by 100 to avoid
            // division. Example: radii 2 and 1 with p 50 give a threshold of 2; p 0 gives 3, and p
            // 100 gives 1.
            return d * 100 <= minDistance * 100 + (maxDistance - minDistance) * (100 - p);
        }

        public static bool CheckRangesCollision(CollisionRangeData crd1, CollisionRangeData crd2)
        {
            // Same test as the overload above, on stored data.
            float d = UnityEngine.Vector2.Distance(crd1.center, crd2.center);
            float maxDistance = crd1.radius + crd2.radius;

            // two players is far away
            if (d > maxDistance)
            {
                return false;
            }

            float minDistance = UnityEngine.Mathf.Abs(crd1.radius - crd2.radius);
            float p = UnityEngine.Mathf.Min(crd1.permeability, crd2.permeability); // 相对诱明度(渗透率)
            return d * 100 <= minDistance * 100 + (maxDistance - minDistance) * (100 - p);
        }

        // 以下变量节约gc
        private static UnityEngine.Vector2 _v = new UnityEngine.Vector2(0,0);
        private static UnityEngine.Vector2 _h = new UnityEngine.Vector2(0,0);
        private static UnityEngine.Vector2 _u = new UnityEngine.Vector2(0,0);
    }
}
