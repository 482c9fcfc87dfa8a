using UnityEngine;
using Zero.Game.Role;

namespace Zero.Game.Consts
{
    /// <summary>
    /// Kind of hit-stun; only the second kind still allows movement.
    /// </summary>
    public enum HR_TYPE
    {
        /// <summary>
        /// 完全不能动的硬直
        /// </summary>
        完全硬直,
        /// <summary>
        /// 处于硬直，但是可以移动
        /// </summary>
        可移动硬直,
    }

    /// <summary>
    /// 触发行为模式
    /// </summary>
    public enum EVT_TYPE
    {
        /// <summary>
        /// Event kinds run by a skill; the value is the position in the list, so new kinds belong
        /// at the end.
        /// </summary>
        动作,           //动作播放
        特效,           //特效播放
        位移,           //位移(全局/技能定义)
        伤害,           //伤害计算
        状态,           //状态改变(如进入攻击状态/隐身状态等待)
        预警,           //预警(备用)
        音效,           //声音
        震屏,           //摇晃屏幕
        目标,           //锁定特定目标
        镜头,           //切换摄像机控制
        召唤
    }

}
