/*
 * Reference-point kinds for placing a skill; a fixed point is 0, then caster-based and
 * target-based options.
 */
using MELRAVO.Game.Base;

namespace Zero.Game.Consts
{
    /// <summary>
    /// 基准点类型
    /// </summary>
    public enum SKILL_POS_TYPE
    {
        固定点,
        施法者,
        目标,
        施法者朝目标,
        目标朝施法者,
        自适应I,
        目标背后,
        目标静止
    }
}
