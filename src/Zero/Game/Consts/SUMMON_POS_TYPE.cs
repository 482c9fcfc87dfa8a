/*
 * Where a summon spawns: at the caster or target, at a static target, or offset from either.
 */
using MELRAVO.Game.Base;
namespace Zero.Game.Consts
{
    /// <summary>
    /// 召唤物出生位置基点
    /// </summary>
    public enum SUMMON_POS_TYPE
    {
        施法者,
        目标,
        目标静止,
        施法者偏移,
        目标偏移,
    }
}
