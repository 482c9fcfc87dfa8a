/*
 * Skill categories numbered 1 to 6, plus an edit mode that separates single actions from multi-hit
 * combos.
 */
using Zero.Game.Skill;
using Zero.Game.Consts;

namespace Zero.Game.Consts
{
    public enum SKILL_TYPE
    {
        普攻       = 1,
        位移技能   = 2,
        主动技能   = 3,
        被动      = 4,
        生活技能   = 5,
        装备特技   = 6
    }

    //因为企划的样表不能正常取消编辑导致的两个配置
    public enum SKILL_EDIT_TYPE
    {
        普通,//一般行为
        连击,//行为中存在不至一次的行为
    }
}
