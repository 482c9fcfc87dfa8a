/*
 * Converts between scene positions in floating-point metres and integer server positions. The
 * conversion scales by 100 and shifts by half the map size minus the map centre, using the shared
 * values set by SetMapSys. It then places points on the ground by casting a ray straight down from
 * a fixed height against PathFindingUtils.groundLayerMask, and uses PathFindingUtils to snap
 * points to walkable ones.
 */
using Core.Utils;
using UnityEngine;

namespace Game.Utils
{
    public class SceneUtils
    {
        // 转换x,z为 服务器和场景的时候使用  详细文档见客户端资源（#6981）
        public static int mapW = 0;
        /// <summary>
        /// mapW, mapH and center are read by every conversion and stay zero until SetMapSys is
        /// called, so conversions before that use no offset.
        /// </summary>
        public static int mapH = 0;
        public static Vector3 center = Vector3.zero;
        // blender中使用来改变y值的值,设置99是足够的了
        public const float USE_TO_CHANGE_Y_NUM = 99.0f; // 反正大于世界中碰撞最高的值就可以
        /// <summary>
        /// Added to the ground height in the walkable-position helpers, so objects sit slightly
        /// above the hit point.
        /// </summary>
        public const float Y_OFFSET_VALUE = 0.15f;


        /// <summary>
        /// 场景中坐标转换为服务器坐标 X
        /// </summary>
        /// <param name="posx"></param>
        /// <returns></returns>
        public static uint ChangeScenePosXToServer(float posx)
        {
            // mapW - center[0] 为地图左边最大距离  mapwidth已转换为瓦片 通过* CELL_GRID_WIDTH 换算
            float num = posx * 100 + mapW * 0.5f - center[0]; 
            // Example: mapW 1000, center.x 200 and posx 3.5 give 350 + 500 - 200 = 650. Negative
            // results become 0, and the uint cast truncates fractions, so the resolution is 1
            // server unit (0.01 scene units).
            return num>0 ? (uint)num : 0;
        }

        /// <summary>
        /// 场景中坐标转换为服务器坐标 Z
        /// </summary>
        /// <param name="posz"></param>
        /// <returns></returns>
        public static uint ChangeScenePosZToServer(float posz)
        {
            // mapH - center[2] 为地图上方最大距离或者下方距离的最大值
            float num = posz * 100 + mapH * 0.5f - center[2];
            // The same conversion as for X, using mapH and the z component of center (center[2]).
            return num > 0 ? (uint)num : 0;
        }

        /// <summary>
        /// 场景中坐标转换为服务器坐标 X
        /// </summary>
        /// <param name="posx"></param>
        /// <returns></returns>
        public static uint ChangeScenePosXToServer2(float posx, int mapWidth,int mapCenterX)
        {
            // Takes the map width and centre as arguments instead of the shared fields, and does
            // not clamp negative results to 0 as ChangeScenePosXToServer does.
            return (uint)(posx * 100 + mapWidth * 0.5f - mapCenterX);
        }

        /// <summary>
        /// 场景中坐标转换为服务器坐标 Z
        /// </summary>
        /// <param name="posz"></param>
        /// <returns></returns>
        public static uint ChangeScenePosZToServer2(float posz, int mapHeight, int mapCenterz)
        {
            return (uint)(posz * 100 + mapHeight * 0.5f - mapCenterz);
        }

        /// <summary>
        /// 服务器坐标转为为场景中坐标 X
        /// </summary>
        /// <param name="posx"></param>
        /// <returns></returns>
        public static float ChangeScenePosXFromServer(uint posx)
        {
            // Inverse of ChangeScenePosXToServer: with mapW 1000 and center.x 200, 650 gives (650
            // - 500 + 200) * 0.01 = 3.5.
            return ((float)posx - mapW * 0.5f + center[0]) * 0.01f;
        }

        /// <summary>
        /// 服务器坐标转为为场景中坐标 Z
        /// </summary>
        /// <param name="posz"></param>
        /// <returns></returns>
        public static float ChangeScenePosZFromServer(uint posz)
        {
            return ((float)posz - mapH * 0.5f + center[2]) * 0.01f;
        }

        /// <summary>
        /// 通过services- pos 转换构造地形Vec3，去掉原来代码中的 Z 无关注释问题
        /// 身上如果有碰撞，会调整到边界；
        /// </summary>
        /// <param name="_scrVec3"></param>
        /// <returns></returns>
        public static Vector3 ConverSeverPosToTerrianVec3(Vector3 _scrVec3)
        {
            // The input y is ignored, because the ground projection only uses x and z. The x and z
            // values are truncated to uint before conversion.
            return ConvertPosToTerrianVec3(new Vector3(ChangeScenePosXFromServer((uint)_scrVec3.x), _scrVec3.y, ChangeScenePosZFromServer((uint)_scrVec3.z)));
        }

        public static Vector3 ConvertPosToTerrianVec3(float x, float z)
        {
            RaycastHit hit;
            // The ray starts at y = USE_TO_CHANGE_Y_NUM and has unlimited length, so only ground
            // below that height is found. When nothing on the ground layer is hit, y is set to 0.
            Ray ray = new Ray(new Vector3(x, USE_TO_CHANGE_Y_NUM, z), Vector3.down);
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, PathFindingUtils.groundLayerMask))
            {
                return hit.point;
            }
            return new Vector3(x, 0f, z);  
        }

        public static Vector3 ConvertPosToTerrianVec3(Vector3 _scrVec3)
        {
            return ConvertPosToTerrianVec3(_scrVec3.x, _scrVec3.z);
        }
        
        public static Vector3 ConvertPosToTerrianVec3FromServer(uint posx, uint posz)
        {
            float x = ChangeScenePosXFromServer(posx);
            float z = ChangeScenePosZFromServer(posz);
            return ConvertPosToTerrianVec3(x, z);
        }

        /// <summary>
        /// 返回可以直接放下游戏Obj的地点
        /// </summary>
        /// <returns></returns>
        public static Vector3 GetSceneWalkablePosFromServer(uint posx, uint posz)
        {
            float x = ChangeScenePosXFromServer(posx);
            float z = ChangeScenePosZFromServer(posz);
            Vector3 newPos = new Vector3(x, 0, z);
            // The point is snapped to a walkable point first, so the ground height is sampled at
            // the snapped x and z.
            newPos = PathFindingUtils.getWalkablePos(newPos);
            newPos = ConvertPosToTerrianVec3(newPos.x, newPos.z);
            newPos.y += Y_OFFSET_VALUE;
            return newPos;
        }

        /// <summary>
        /// 返回可以直接放下游戏Obj的地点
        /// </summary>
        /// <returns></returns>
        public static Vector3 GetSceneWalkablePos(Vector3 pos)
        {
            Vector3 newPos = PathFindingUtils.getWalkablePos(pos);
            newPos = ConvertPosToTerrianVec3(newPos.x, newPos.z);
            newPos.y += Y_OFFSET_VALUE;
            return newPos;
        }



        /// <summary>
        /// 2017-7-14 在 若干斗法中  出现摆摊后在斗法中，怪无法显示，由于创建时寻路无效，会在一瞬间创建到-100坐标上，vector.y值为NAN导制
        /// </summary>
        /// <returns></returns>
        public static Vector3 ConvertVec3ToTerrianVec3WithBackup(Vector3 _scrVec3,Vector3 backupVec3)
        {
            // Uses backupVec3 when any component of the walkable point is NaN. The backup is
            // projected onto the ground like the normal result.
            Vector3 _destV3 = PathFindingUtils.getWalkablePos(_scrVec3);
            if (float.IsNaN(_destV3.x) || float.IsNaN(_destV3.y) || float.IsNaN(_destV3.z))
            {
                _destV3 = backupVec3;
            }
            return ConvertPosToTerrianVec3(_destV3);
        }

        /// <summary>
        /// 在指定的两点中 由a - 》 b 概括出 离b 最近的可走点
        /// </summary>
        /// <returns></returns>
        public static Vector3 GetLineLastWalkablePos(Vector3 a,Vector3 b)
        {
            // The result is the walkable point nearest to where the line from a to b is stopped.
            // Its y comes from PathFindingUtils, because no ground raycast is made.
            Vector3 len = PathFindingUtils.getLineHitPos(a, b);
            len = PathFindingUtils.getWalkablePos(len);
            return len;
        }


        /// <summary>
        /// 返回切片的名字
        /// </summary>
        /// <param name="sceneGOName"></param>
        /// <param name="sliceIdx"></param>
        /// <returns></returns>
        public static string GetSliceGOName(string sceneGOName, int sliceIdx)
        {
            // Example: "scene" and 3 give "scene_3".
            return string.Format("{0}_{1}", sceneGOName, sliceIdx);
        }

        /// <summary>
        /// 设置地图系统
        /// 由于服务器协议该问题，不能再地图中心点 所以做以下处理
        /// 以下值在此概括一个偏移
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="center"></param>
        /// 
        public static void SetMapSys(int width, int height, Vector3 center)
        {
            // Every later conversion in this class reads these three values.
            mapW = width;
            mapH = height;
            SceneUtils.center = center;

        }

    }
}
