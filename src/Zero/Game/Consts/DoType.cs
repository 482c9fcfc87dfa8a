using Zero.Game.Skill;
using Zero;
using MELRAVO.Game.Base;

namespace Zero.Game.Consts
{
    public enum DO_TYPE
    {
        /// <summary>
        /// Codes are explicit and have a gap before custom = 99, so a new type needs a free number.
        /// </summary>
        c_mon = 1,                // 召唤固定怪物
        c_rand_mon = 2,           // 召唤随机怪物
        c_rand_mon_pos = 3,            // 固定召唤怪物随机位置
        c_npc = 4,                // 召唤NPC
        c_fly = 5,                // 飞船
        c_collect = 6,            // 采集物
        c_jump = 7,               // 跳跃
        d_stop = 8,               //停止技能  这个其实是自定义
        custom = 99,             // 自定义事件(场景脚本)
    }
    /// <summary>
    /// 脚本引擎技能事件 
    /// 地图事件触发 
    /// </summary>
    public enum MAP_EVENT
    {
        /// <summary>
        /// 当副本开始，调用此事件RunScriptEngine来向服务器申请传送，进入下一个地图。
        /// </summary>
        dungeon_start =1,
        /// <summary>
        /// Starts at 2 because dungeon_start is fixed at 1, and the later members count on from
        /// there.
        /// </summary>
        timeout,
        time_tick,
        dead,
        born,
        attack,
        attacked,
        desory,
        /// <summary>
        /// 波数中的怪都死光了，可以刷下一波怪了。
        /// </summary>
        wave_all_dead,

        /// <summary>
        /// Takes the next value after wave_all_dead, so inserting a member above it changes its
        /// number.
        /// </summary>
        custom,
    }
}
