/*
 * Wraps an A* grid graph from the Pathfinding library behind a lazily created singleton and
 * answers movement queries: path requests, nearest-node lookups, ground-height raycasts, and
 * searches for reachable points around a spot or along a line. SetGraphData must run before
 * graph-based queries do real work, because it calls Init to create the AstarPath object and then
 * loads the graph. Until then, or after SetGraphNone, _curMapGG is null, and most queries treat
 * every point as walkable or return their input unchanged. The graph reference and a ready flag
 * are copied into PathFindingUtils so other code sees the same state.
 */
using Core.Utils;
using Pathfinding;
using System.Collections.Generic;
using UnityEngine;
using Zero.Game.Consts;
using Zero.ZeroEngine.Base;


namespace Zero.ZeroEngine.Game
{
    public class AStarPathManager
    {
        #region 单例实例
        private static AStarPathManager _instance = null;

        /// <summary>
        /// Built on first access. DestroyAddClear resets it, so the next access builds a fresh
        /// manager with no graph.
        /// </summary>
        public static AStarPathManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AStarPathManager();
                }

                return _instance;
            }
        }
        /// <summary>
        /// 销毁单例在创建
        /// </summary>
        public static void DestroyAddClear()
        {
            if (_instance != null)
            {
                // The AStar game object is destroyed before the reference is dropped, so a later
                // Init on the new instance creates a new one.
                _instance.Destroy();
                _instance = null;
            }
        }
        #endregion
        private string ASTARGAMEOBJECT_NAME = "AStar";

        //用于查找地面的层级
        public static int GroundLayerMask = 1 << LayerMask.NameToLayer(LayerType.LAYER_GROUND1);
        /// <summary>
        /// Bit mask of three layers. SetGraphData assigns it to the grid's collision height test.
        /// </summary>
        public static LayerMask DefaultHightMask = 
            ( 1 << LayerMask.NameToLayer(LayerType.LAYER_DEFAULT))
            | (1 << LayerMask.NameToLayer(LayerType.LAYER_BLOCKWALL))
            | (1 << LayerMask.NameToLayer(LayerType.LAYER_GROUND1));

        //修改高度值为没用的值
        private const float USE_TO_CHANGE_Y_NUM = 99f;
        /// <summary>
        /// Spacing in world units between the samples GetLineWalkPos tests along its line.
        /// </summary>
        private const float stepOffsetSize = 1f;

        /// <summary>
        /// Number of random directions FindAround tries before it gives up.
        /// </summary>
        private static int LOGIC_MAX_TIMES = 100; //查找指定个数
        private static float STEP_ANGLE = 3f;   //角度步进
        /// <summary>
        /// With 3° steps, indexes 0..59 sweep up to 177° to each side. Index 0 tests the original
        /// direction twice.
        /// </summary>
        private static int STEP_TOTAL_NUM = 60;  //步进总数
        /// <summary>
        /// GetLineWalkPos starts sampling at this step index, so the samples 0 and 1 units from the
        /// start are never tested.
        /// </summary>
        private const int ignoreIdx = 2;

        //动态搜索目标点的步进
        private const float findDestStepOffsetSize = 0.5f;

        private UnityEngine.GameObject _astarGO;
        private GridGraph _curMapGG;
        private static int findCount;

        private AStarPathManager()
        {
        }

        public void Init()
        {
            if (_astarGO == null)
            {
                _astarGO = new UnityEngine.GameObject(ASTARGAMEOBJECT_NAME);
                _astarGO.AddComponent<AstarPath>();
            }
        }

        public void Destroy()
        {
            Object.DestroyImmediate(_astarGO);
            _astarGO = null;
        }

        //寻路图形是否加载好了
        public bool IsGraphReady()
        {
            // True only after SetGraphData has stored a graph, and false again after SetGraphNone.
            return !(_curMapGG == null);
        }

        //没有寻路图则不进行寻路了，用于第一次进入loading时间过长
        public void SetGraphNone()
        {
            _curMapGG = null;
            PathFindingUtils.curGG = null;
            PathFindingUtils.astarReady = false;
        }

        //设置寻路数据
        public void SetGraphData(byte[] astarData)
        {
            // Init makes the AstarPath component (AstarPath.active) on first use.
            Init();
            XLogger.Assert(AstarPath.active != null, null);
            AstarPath.active.astarData.DeserializeGraphs(astarData);
            AstarPath.active.logPathResults = PathLog.None;
            AstarPath.active.showNavGraphs = AstarPath.active.showGraphs = true;
            // Only the first serialized graph is used, and it must be a GridGraph. Otherwise the
            // cast yields null and the next line throws.
            _curMapGG = AstarPath.active.astarData.graphs[0] as GridGraph;
            _curMapGG.collision.heightMask = DefaultHightMask;
            PathFindingUtils.curGG = _curMapGG;
            PathFindingUtils.astarReady = true;
        }

        public delegate void OnPathVectorDelegate(List<Vector3> p, int index);

        /// <summary>
        /// 开始计算路径
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="callback"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public List<Vector3> StarPath(Seeker s, Vector3 begin, Vector3 end, OnPathVectorDelegate callback,int index)
        {
            if (_curMapGG != null)
            {
                // Returns the Path's vectorPath as it is at call time. The finished path reaches
                // the caller through the callback, tagged with the caller's index.
                return s.StartPath(begin, end, (p) => callback(p.vectorPath, index)).vectorPath;
            }
            else
            {
                // With no graph the "path" is just the end point, and the callback runs
                // synchronously before returning.
                List<Vector3> r = new List<Vector3>();
                r.Add(end);
                callback(r, index);
                return r;
            }
        }


        /// <summary>
        /// 得到实际所站在的地板的高度
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static Vector3 GetOnGroundPos(Vector3 pos)
        {
            // The ray starts at y = 99 and points down, so only ground below that height is found.
            // For example, (5, 2, 7) over a floor at 1.5 becomes (5, 1.5, 7), and a miss gives y =
            // 0.
            Vector3 top_v = new Vector3(pos.x, USE_TO_CHANGE_Y_NUM, pos.z);
            Ray ray=new Ray(top_v,Vector3.down);
            RaycastHit rhit;
            if (Physics.Raycast(ray, out rhit, Mathf.Infinity, GroundLayerMask))
            {
                top_v.y = rhit.point.y;
            }
            else
            {
                top_v.y = 0;
            }

            return top_v;
        }
        /// <summary>
        /// 判断点是否可以到达
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool IsWalkable(Vector3 point)
        {
            if (_curMapGG != null)
            {
                NNInfo info = _curMapGG.GetNearest(point);

                // The nearest node may itself be blocked. A missing node also counts as not
                // walkable.
                return (info.node != null && info.node.Walkable);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 得到邻近的点
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Vector3 GetNearestPos(Vector3 point)
        {
            if (_curMapGG != null)
            {
                NNInfo info = _curMapGG.GetNearest(point);

                // The query point clamped onto the nearest node, which may be a blocked node.
                return info.clampedPosition;
            }
            else
            {
                return point;
            }
        }

        /// <summary>
        /// 获得离自己最近的可以走的点，强制获取
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Vector3 GetWalkablePos(Vector3 point)
        {
            if (_curMapGG != null)
            {
                // A default NNConstraint is passed, so this lookup filters nodes by that
                // constraint, unlike the unconstrained GetNearest in GetNearestPos.
                NNConstraint nncon = new NNConstraint();
                NNInfo info = _curMapGG.GetNearestForce(point, nncon);

                return info.clampedPosition;

            }
            else
            {
                return point;
            }
        }

        /// <summary>
        /// 以自身为中心，随机查找周围的地面
        /// </summary>
        /// <returns></returns>
        public Vector3 FindAround(Vector3 point, float dis)
        {
            for (int i = 0; i < LOGIC_MAX_TIMES; i++)
            {
                // The integer overload gives whole degrees from 0 to 359. The candidate lies dis
                // units from point on the horizontal plane and is then dropped to the ground. With
                // no graph, IsWalkable is true, so the first candidate is returned.
                float rot = Random.Range(0, 360);
                Vector3 newpos = point + Quaternion.AngleAxis(rot, Vector3.up) * Vector3.forward * dis;
                newpos = AStarPathManager.GetOnGroundPos(newpos);
                if (IsWalkable(newpos))
                {
                    return newpos;
                }
            }

            return point;
        }

        /// <summary>
        /// 在圆框内 寻找可以走的点
        /// </summary>
        /// <param name="lookPos"></param>
        /// <param name="centerPos"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public Vector3 FindRangeAround(Vector3 lookPos, Vector3 centerPos, float range)
        {
            // First probe: the point on the circle of radius range in the direction of lookPos. If
            // lookPos equals centerPos, the direction is zero and the probe is centerPos itself.
            Vector3 searchPos = range * (lookPos - centerPos).normalized + centerPos;
            if (IsWalkable(searchPos))
            {
                return searchPos;
            }

            //如果点找不到有效的点，则从自身的角度，向两侧动态的探索
            Vector3 originDire = (lookPos - centerPos).normalized;
            for (int index = 0; index < STEP_TOTAL_NUM; ++index)
            {
                // The search alternates sides: index 1 tests +3°, then −3°, then index 2 tests
                // ±6°, and so on.
                float angle = index * STEP_ANGLE;
                Vector3 tempDir = Quaternion.AngleAxis(angle, UnityEngine.Vector3.up) * originDire;
                Vector3 newTargetDir = tempDir.normalized;
                searchPos = range * newTargetDir + centerPos;
                if (IsWalkable(searchPos))
                {
                    return searchPos;
                }

                angle = -index * STEP_ANGLE;
                tempDir = Quaternion.AngleAxis(angle, UnityEngine.Vector3.up) * originDire;
                newTargetDir = tempDir.normalized;
                searchPos = range * newTargetDir + centerPos;
                if (IsWalkable(searchPos))
                {
                    return searchPos;
                }
            }

            // If nothing walkable is found, the result is lookPos itself, not a point on the
            // circle.
            return lookPos;
        }

        /// <summary>
        /// 获得两点之间可以直接到达的点
        /// 主要是解决直接bezier曲线走不通的问题，所以从起始点往目标点逐步探测，找到最远的可以走的点
        /// </summary>
        /// <param name="v1">起始点</param>
        /// <param name="v2">目标点</param>
        /// <returns></returns>
        public Vector3 GetLineWalkPos(Vector3 v1, Vector3 v2)
        {
            //要先计算出v1 v2落地点的Y值
            v1 = AStarPathManager.GetOnGroundPos(v1);
            v2 = AStarPathManager.GetOnGroundPos(v2);

            Vector3 dltvector = v2 - v1;
            Vector3 oneoffset = dltvector.normalized * stepOffsetSize;
            // Number of 1-unit steps, rounded up. For example, 5.5 units gives 6, so the loop
            // samples at 2, 3, 4 and 5 units from v1.
            int indexPos = Mathf.CeilToInt(dltvector.magnitude / oneoffset.magnitude);

            // This fallback only survives when no sample runs, meaning the line is at most 2
            // units. In that case the result is v2 if walkable, else v1.
            Vector3 ret = v2;

            if (!IsWalkable(ret))
            {
                ret = v1         ;
            }

            for (int index = ignoreIdx; index < indexPos; ++index)
            {
                Vector3 tempv = v1 + oneoffset * index;
                //需要获得在平台上的点
                tempv = AStarPathManager.GetOnGroundPos(tempv);
                if (IsWalkable(tempv))
                {
                    // Each walkable sample replaces the result, so a fully clear line ends at the
                    // last sample rather than at v2.
                    ret = tempv;
                }
                else
                {
                    // A blocked first tested sample returns v1 even when v2 was walkable. A later
                    // block keeps the last walkable sample.
                    if (index == ignoreIdx) ret = v1;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 动态计算目的地点
        /// </summary>
        /// <param name="srcPos"></param>
        /// <param name="targetPos"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public Vector3 FindDest(Vector3 srcPos, Vector3 targetPos, float range, float destStep = findDestStepOffsetSize)
        {
            // The direction points from the target back toward the source, so the walk starts at
            // targetPos and moves outward toward srcPos, up to range units.
            Vector3 dltDir = (srcPos - targetPos);
            Vector3 dir = dltDir.normalized;
            dltDir = dir * range;
            Vector3 oneStep = dir * destStep;

            // For example, range 2 with step 0.5 gives 4 samples at 0.5, 1, 1.5 and 2 units from
            // the target.
            int indexPos = Mathf.FloorToInt(dltDir.magnitude / oneStep.magnitude);

            // If the first sample is blocked, targetPos is returned as given, without being
            // snapped to the ground.
            Vector3 ret = targetPos;

            //往目的地点靠近查找可以行走的点
            int loop = 1;
            for (; loop <= indexPos; ++loop)
            {
                Vector3 tempPos = targetPos + oneStep * loop;
                tempPos = AStarPathManager.GetOnGroundPos(tempPos);
                if (IsWalkable(tempPos))
                {
                    ret = tempPos;
                }
                else
                {
                    break;
                }
            }

            //最后一个点检查
            if (loop > indexPos)
            {
                Vector3 tempEndPos = targetPos + dltDir;
                tempEndPos = AStarPathManager.GetOnGroundPos(tempEndPos);
                if (IsWalkable(tempEndPos))
                {
                    ret = tempEndPos;
                }
            }

            return ret;
        }

        /// <summary>
        /// 是否被碰撞
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool HasLineBlock(Vector3 a, Vector3 b)
        {
            // With no graph, nothing counts as blocking. Linecast returns true when the segment
            // hits an obstacle.
            return _curMapGG != null && _curMapGG.Linecast(a, b);
        }

        /// <summary>
        /// 获得线上的碰撞点
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public Vector3 GetLineHitPos(Vector3 a, Vector3 b)
        {
            if (_curMapGG != null)
            {
                GraphHitInfo info;
                // Returns the first hit along a→b. A clear line, or no graph, yields b.
                if (_curMapGG.Linecast(a, b, null, out info))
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
