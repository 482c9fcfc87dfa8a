/*
 * Movement modes and the full set of role animation states. Animation values are grouped by
 * number: idle and entrance states 0 to 6, attacks 11 to 14, skills 21 to 30, reactions 31 to 36,
 * victory 41, and skill_99 at 99. Follow-up stages of skills 2 and 3 sit apart, at 122-123 and
 * 132-133.
 */
using UnityEngine;
using MELRAVO.Game.Utils;

namespace Zero.Game.Role
{
    public enum MOVE_TYPE
    {
        STAND = 1,
        WALK = 2,
        RUN = 3,
    }

    /// <summary>
    /// 动画状态
    /// </summary>
    public enum RoleAnimState
    {
        /// <summary>
        /// none is -1, so it never collides with citystand at 0.
        /// </summary>
        none = -1,
        citystand = 0,
        stand = 1,//默认站立

        login_show = 2,//登场/（战场出生）
        welcome_move = 3,//欢迎移动（安全区被击溃）
        login_idle = 4,//登录动作循环
        welcome_move_front=5,//欢迎移动前进
        walk = 6,//行走（移动动画）
        attack_1 = 11,
        attack_2 = 12,
        attack_3 = 13,
        attack_4 = 14,

        skill_1 = 21,
        skill_2 = 22,        
        skill_2_2 = 122,
        skill_2_3 = 123,
        skill_3 = 23,
        skill_3_2 = 132,
        skill_3_3 = 133,
        skill_4 = 24,
        skill_5 = 25,
        skill_6 = 26,
        skill_7 = 27,
        skill_8 = 28,
        skill_9 = 29,
        skill_10 = 30,

        roll = 31,//翻滚
        hit = 32,//受击
        hitground = 33,//击飞
        coma = 34,//停滞
        die = 35,
        inuse = 36,
        victory = 41,
        skill_99 = 99
    }    
}
