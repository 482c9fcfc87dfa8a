/*
 * Finds ground heights and walkable positions so callers can pick reachable spots. getOnGroundPos
 * snaps a point onto the ground layer with a downward raycast. isWalkable, getNearestPos and
 * getWalkablePos ask the active A* data, but only once astarReady is set; before that they accept
 * the point as given. findAround, findRangeAround, getLineWalkPos and findDest test candidate
 * points with isWalkable and keep the first or last walkable one, and all of them except
 * findRangeAround ground their samples first. curGG, when assigned from outside, is used for line
 * tests and forced nearest-node lookups.
 */
using Pathfinding;
using UnityEngine;
using Zero.Game.Consts;

namespace Core.Utils
{
    public class PathFindingUtils
    {
        /// <summary>
        /// Height of the downward ray's origin in getOnGroundPos; ground surfaces above this height
        /// are not hit.
        /// </summary>
        private const float USE_TO_CHANGE_Y_NUM = 99;//暂时用来改变y值
        private const float stepOffsetSize = 1f;
        //< 跳过前2个格子（临时方案）
        private const int ignoreIdx = 2;

        private static int findCount;

        /// <summary>
        /// Mask with only the ground layer bit set, so the raycast ignores colliders on every other
        /// layer.
        /// </summary>
        public static int groundLayerMask = 1 << LayerMask.NameToLayer(LayerType.LAYER_GROUND1);

        /// <summary>
        /// Keeps x and z and sets y to the first ground surface hit below y 99, or to 0 when
        /// nothing is hit; e.g. (3, 5, 4) over ground at 1.2 becomes (3, 1.2, 4).
        /// </summary>
        public static Vector3 getOnGroundPos(Vector3 pos)
        {
            Vector3 rtnPos = new Vector3(pos.x, USE_TO_CHANGE_Y_NUM, pos.z);
            Ray ray = new Ray(rtnPos, Vector3.down);
            RaycastHit hit;
            if(Physics.Raycast(ray,out hit, float.PositiveInfinity, groundLayerMask))
            {
                rtnPos.y = hit.point.y;
            }
            else
            {
                rtnPos.y = 0;
            }
            return rtnPos;
        }

        /// <summary>
        /// Until this is true, isWalkable accepts every point and the nearest-position helpers
        /// return their input unchanged.
        /// </summary>
        public static bool astarReady = false;

        public static bool isWalkable(Vector3 point)
        {
            if (astarReady && AstarPath.active != null)
            {
                var node = AstarPath.active.GetNearest(point);
                return node.node != null && node.node.Walkable;
            }
            // Without a ready graph every point counts as walkable, so findAround and
            // findRangeAround return their first candidate and the step walks in getLineWalkPos
            // and findDest run to the end.
            return true;
        }

        public static Vector3 getNearestPos(Vector3 point)
        {
            if (astarReady && AstarPath.active != null)
            {
                return AstarPath.active.GetNearest(point).clampedPosition;
            }
            return point;
        }

        /// <summary>
        /// Prefers curGG's forced nearest lookup when a grid graph is set and falls back to the
        /// whole active A* data; either way the clamped position on the chosen node is returned.
        /// </summary>
        public static Vector3 getWalkablePos(Vector3 point)
        {
            if (astarReady && AstarPath.active != null)
            {
                NNConstraint constraint = new NNConstraint();
                if (curGG != null)
                {
                    var info = curGG.GetNearestForce(point, constraint);
                    return info.clampedPosition;
                }
                else
                {
                    return AstarPath.active.GetNearest(point, constraint).clampedPosition;
                }
            }
            return point;
        }

        private static int LOGIC_MAX_TIMES = 100;

        /// <summary>
        /// Tries up to LOGIC_MAX_TIMES random horizontal directions at distance dis, each grounded,
        /// and returns the first walkable one; if none is, the original point comes back unchanged
        /// and ungrounded.
        /// </summary>
        public static Vector3 findAround(Vector3 point, float dis)
        {
            int tdn = LOGIC_MAX_TIMES;
            for (int i = 0; i < tdn; ++i)
            {
                // The integer overload of Random.Range is used, so angles are whole degrees from 0
                // to 359.
                float ang = Random.Range(0, 360);
                Vector3 tPos = point + (Quaternion.AngleAxis(ang, Vector3.up) * (Vector3.forward * dis));
                tPos = getOnGroundPos(tPos);
                if (isWalkable(tPos))
                {
                    return tPos;
                }
            }
            return point;
        }

        static float STEP_ANGLE = 3.0f;
        static int STEP_TOTAL_NUM = 60;
        /// <summary>
        /// Puts a point at distance range from centerPos toward lookPos and, if it is blocked,
        /// sweeps around the vertical axis, alternately +3° and -3°, up to ±177°. It returns the
        /// first walkable point, or lookPos if none. Candidates are not grounded, and because dire
        /// keeps its y part they can sit above or below centerPos.
        /// </summary>
        public static Vector3 findRangeAround(Vector3 lookPos, Vector3 centerPos, float range)
        {
            Vector3 pos1 = range * (lookPos - centerPos).normalized + centerPos;
            if (isWalkable(pos1))
            {
                return pos1;
            }
            Vector3 dire = (lookPos - centerPos).normalized;
            int tdn = STEP_TOTAL_NUM;
            for (int i = 0; i < tdn; i++)
            {
                // i = 0 retests the direct direction; i = 1 tries +3° then -3°, and so on up to i
                // = 59.
                float ang = i * STEP_ANGLE;
                Vector3 all0 = Quaternion.AngleAxis(ang, Vector3.up) * dire;
                var dirNor = all0.normalized;
                var all1 = range * dirNor;
                Vector3 pos2 = all1 + centerPos;
                if (isWalkable(pos2))
                {
                    return pos2;
                }
                ang = (-i) * STEP_ANGLE;
                all0 = Quaternion.AngleAxis(ang, Vector3.up) * dire;
                dirNor = all0.normalized;
                all1 = range * dirNor;
                Vector3 pos3 = all1 + centerPos;
                if (isWalkable(pos3))
                {
                    return pos3;
                }
            }
            return lookPos;
        }

        /// <summary>
        /// Walks from grounded v1 toward grounded v2 in 1-unit steps and returns the last walkable
        /// sample before the first blocked one. Example: length 5.5 gives dn = 6 and samples at 2,
        /// 3, 4 and 5 units. A block at 4 returns the sample at 3, a block at 2 returns v1, and no
        /// block returns the sample at 5, not v2.
        /// </summary>
        public static Vector3 getLineWalkPos(Vector3 v1, Vector3 v2)
        {
            v1 = getOnGroundPos(v1);
            v2 = getOnGroundPos(v2);
            var dirV = v2 - v1;
            var dis = dirV.normalized * stepOffsetSize;
            int dn = Mathf.CeilToInt(dirV.magnitude / dis.magnitude);
            // v2, or v1 when v2 is blocked, survives only when dn is 2 or less and the loop never
            // runs.
            Vector3 rPos = v2;
            if (!isWalkable(rPos))
            {
                rPos = v1;
            }

            // Starting at ignoreIdx means the samples 0 and 1 unit from v1 are never tested.
            for (int i = ignoreIdx; i < dn; i++)
            {
                var tPos = v1 + (dis * i);
                tPos = getOnGroundPos(tPos);
                if (!isWalkable(tPos))
                {
                    if (i == ignoreIdx) rPos = v1;
                    break;
                }
                else
                {
                    rPos = tPos;
                }
            }

            return rPos;
        }

        public static float blockSize = 0.5f;
        private const float findDestStepOffsetSize = 0.5f;
        /// <summary>
        /// Walks from targetPos toward srcPos in destStep increments for up to range and returns
        /// the last walkable grounded sample; srcPos only sets the direction, so the walk can pass
        /// beyond it. Example: range 2.2 with step 0.5 gives dn = 4, samples at 0.5, 1, 1.5 and 2,
        /// then the exact 2.2 point; a block at 1.5 returns the sample at 1.
        /// </summary>
        public static Vector3 findDest(Vector3 srcPos, Vector3 targetPos, float range, float destStep = findDestStepOffsetSize)
        {
            Vector3 tempV3 = srcPos - targetPos;
            var dirv = tempV3.normalized;
            tempV3 = dirv * range;
            var dis = dirv * destStep;
            int dn = Mathf.FloorToInt(tempV3.magnitude / dis.magnitude);

            // If the first sample is already blocked, targetPos is returned as given, ungrounded.
            Vector3 rPos = targetPos;//默认值
            int i = 1;
            for (; i <= dn; i++)
            {
                var tPos = targetPos + (dis * i);
                tPos = getOnGroundPos(tPos);
                if (!isWalkable(tPos))
                {
                    break;
                }
                else
                {
                    rPos = tPos;
                }
            }

            // The exact endpoint is checked only when every step was walkable (i ran past dn).
            if (i > dn)
            {
                var tPos = targetPos + tempV3;
                tPos = getOnGroundPos(tPos);
                if (isWalkable(tPos))
                {
                    rPos = tPos;
                }
            }

            return rPos;
        }

        public static GridGraph curGG = null;
        /// <summary>
        /// With no grid graph set, every line counts as blocked, so callers treat the path as
        /// obstructed.
        /// </summary>
        public static bool hasLineBlock(Vector3 a, Vector3 b)
        {
            if (curGG != null)
            {
                return curGG.Linecast(a, b);
            }
            return true;
        }

        //检查和阻挡碰到的点，没有碰到返回b
        public static Vector3 getLineHitPos(Vector3 a, Vector3 b)
        {
            GraphHitInfo info = new GraphHitInfo();
            if (curGG != null)
            {
                bool hasValue = curGG.Linecast(a, b, null, out info);
                if (hasValue)
                {
                    return info.point;
                }
                else
                {
                    return b;
                }
            }
            else
            {
                return b;
            }
        }
    }
}
