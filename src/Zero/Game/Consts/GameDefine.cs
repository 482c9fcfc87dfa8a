/*
 * Build switches and layer helpers. GameDefine exposes package type, platform, update source and
 * server environment as static properties with fixed values. The one exception is GAME_DEBUG,
 * which reads DevConfigMgr.instance.isGameDebug on each access. As set, these describe a published
 * Android build that loads asset bundles and updates from the CDN. Because they are properties
 * rather than preprocessor symbols, code behind every branch stays compiled. LayerType holds layer
 * and tag name strings, plus wrappers around LayerMask that turn names into layer indexes or a bit
 * mask.
 */
using UnityEngine;
using Zero.ZeroEngine;



namespace Zero.Game.Consts
{
    public class GameDefine
    {
        /// <summary> 资源加载方式(优先级: 最高) </summary>
        public static bool LOAD_ASSETBUNDLE { get { return true; } }

        // ===========================
        //		一以下是游戏包类型
        // ===========================
        /// <summary>正式版本</summary>
        public static bool GAME_PUBLISH { get { return true; } }
        /// <summary>正式版本，并且不显示log</summary>
        public static bool GAME_PUBLISH_NOTSHOWDEBUG { get { return false; } }
        /// <summary>开发内测</summary>
        public static bool GAME_DEV_PUBLISH { get { return false; } }
        /// <summary>稳定测试</summary>
        public static bool GAME_BETA_PUBLISH { get { return false; } }
        /// <summary>公开测试</summary>
        public static bool GAME_TEST_PUBLISH { get { return false; } }
        /// <summary>体验服</summary>
        public static bool GAME_STABLE_PUBLISH { get { return false; } }
        /// <summary>研发环境(在编辑器中, 不信任)</summary>
        public static bool UNITY_EDITOR { get { return false; } }
        /// <summary>iOS环境</summary>
        public static bool UNITY_IOS { get { return false; } }
        /// <summary>Android环境</summary>
        public static bool UNITY_ANDROID { get { return true; } }
        /// <summary>Windows环境</summary>
        public static bool UNITY_STANDALONE_WIN { get { return false; } }

        /// <summary>
        /// INNER_ENV and the two UPDATE flags select the update source, and UPDATE_NOT_CDN and
        /// UPDATE_CDN are set to opposite values.
        /// </summary>
        public static bool INNER_ENV { get { return false; } } // inner的CDN和正式CDN是不一样的
        public static bool UPDATE_NOT_CDN { get { return false; } }
        public static bool UPDATE_CDN { get { return true; } }

        // 以下是服务器环境
        public static bool VER_TRUNK { get { return false; } }           // 在trunk下
        /// <summary>
        /// None of the server environment flags is true as set.
        /// </summary>
        public static bool VER_TEST { get { return false; } }           // 在test下
        public static bool VER_PREVIEW { get { return false; } }            // 该目录是预览服
        public static bool VER_HOTUPDATE { get { return false; } } // 在hotupdate下
        public static bool VER_RELEASE { get { return false; } }    // 终版
        public static bool VER_BETATEST { get { return false; } }

        // 是否游戏调试状态
        public static bool GAME_DEBUG { get { return DevConfigMgr.instance.isGameDebug; } }

        public static bool GAME_INNERNET { get { return false; } }

        //为了热更新SDK运行在ZeroEngine体系外面
        public static bool GAME_LIVE { get { return false; } }
    } // 结束 游戏常量参数=====

    public class LayerType
    {
        public static string LAYER_DEFAULT = "Default";
        public static string LAYER_MAINROLE = "MainRole";
        public static string LAYER_RENDER = "Render";
        public static string LAYER_BLOCKWALL = "BlockWall";
        public static string LAYER_GROUND1 = "Ground1";
        public static string LAYER_GROUND2 = "Ground2";
        public static string LAYER_UIEFFECT = "UIEffect";
        public static string LAYER_UI_LOW = "LowUI";
        public static string LAYER_UI_MIDDLE = "MiddleUI";
        public static string LAYER_UI_TOP = "TopUI";
        public static string LAYER_UIMODEL = "UIModel";
        public static string LAYER_T4M = "T4M";

        //切片相关
        public static string LAYER_SLICE_SCENE = "SliceScene";

        public static string Layer_Player = "Player";
        public static string Layer_Bubble = "Bubble";
        public static string Layer_Grass = "Grass";
        public static string Layer_Food = "Food";

        public static string Tag_Bubble = "Bubble";
        public static string Tag_FoodZone = "FoodZone";
        public static string Tag_Food = "Food";
        public static string Tag_Grass = "Grass";
        public static string Tag_PlayerModel = "PlayerModel";
        public static int MaxHeight = 99;

        /// <summary>
        /// Builds a layer bit mask from a Lua table of layer names, and an empty table gives 0.
        /// Example: names on layers 0 and 5 give 1 | 32 = 33. An unknown name makes NameToLayer
        /// return -1, and C# uses only the low five bits of an int shift count, so 1 &lt;&lt; -1
        /// sets bit 31.
        /// </summary>
        public static int GetMask(LuaInterface.LuaTable table)
        {
            int ret = 0;
            string[] layers = table.ToArray<string>();
            if (layers.Length == 0)
            {
                return 0;
            }

            ret = (1 << LayerMask.NameToLayer(layers[0]));
            for (int i = 1; i < layers.Length; ++i)
            {
                ret |= (1 << LayerMask.NameToLayer(layers[i]));
            }

            return ret;
        }
        public static int GetLayer(string layerName)
        {
            // Returns -1 for a name that is not defined in the project's layer settings.
            return LayerMask.NameToLayer(layerName);
        }

        public static string GetLayerName(int layer)
        {
            // Returns an empty string for a layer index that has no name.
            return LayerMask.LayerToName(layer);
        }
    }

  
	
}
