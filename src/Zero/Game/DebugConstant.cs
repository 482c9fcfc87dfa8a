/*
 * Debug and tuning constants. The const members are copied into calling code at compile time,
 * while MODEL_CHECK_RADIUS is a static field that can be changed at runtime.
 */
using Zero.Game;

namespace Zero.Game
{
    public class DebugConstant
    {
        /// <summary> 开启角色信息显示 </summary>
        public const bool ROLE_INFO_DEBUG = false;

        public static float MODEL_CHECK_RADIUS = 0.3f;

        public const int ROLE_SPEED = 500;
        public const string ARROW_EFFECT_RESOURCES_URL = "Zero/Effect/Main/20001";

        /// <summary>是否是拖拽的时间限制</summary>
        public const float DURATION_IS_DRAG = 0.3f;

        /// <summary>是否加载外部资源文件</summary>
        public const bool IS_LOAD_WITH_STREAMMING = false;
    }
}
