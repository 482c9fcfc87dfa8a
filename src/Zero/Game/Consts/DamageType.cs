/*
 * Enums that classify a skill's damage: the stat it scales from, its physical, magic or true kind,
 * a special resource effect, who it may hit, and whether it triggers damage, buffs or both.
 */
using MELRAVO.Game.Base;
using Zero.Game.Map;

namespace Zero.Game.Consts
{
    public enum SKILL_ATT_TYPE
    {
        物理攻击        = 1,
        魔法攻击        = 2,
        /// <summary>
        /// Declared out of numeric order: 6 sits before 3, 4 and 5.
        /// </summary>
        最大血量百分比  = 6,
        当前血量百分比  = 3,
        最大魔法百分比  = 4,
        当前魔法百分比  = 5
    }

    public enum SKILL_DAMAGE_TYPE
    {
        物理             = 1,
        魔法             = 2,
        真实物理伤害      = 3,
        真实魔法伤害      = 4
    }

    public enum DAMAGE_SPECIAL_TYPE
    {
        减血,
        加血,
        减魔法,
        加魔法,
        减怒气,
        加怒气,
        吸血,
        吸蓝
    }

    public enum DAMAGE_TARGET_TYPE
    {
        敌人,        //敌人
        友方,        //友方
        自己,        //自己
        自己与友方,   //自己+友方
        所有人,              //敌人+友方
        自己与敌人
    }

    public enum DAMAGE_TRIGER_TYPE
    {
        触发伤害和BUFF,
        只触发伤害,
        只触发BUFF,
    }
}
