/*
 * Enums for an effect's anchor point, its movement style and a speed mode; the first two use
 * explicit values with gaps, so each member is tied to a fixed number, not its position.
 */
namespace Zero.Game.Consts
{
    /// <summary>
    /// 特效基准点类型
    /// </summary>
    public enum EFFECTZ_POS_TYPE
    {
        施法者 = 0,
        目标 = 1,
        默认 = 2,
        施法者朝目标 = 5,
        目标朝施法者 = 6,
        跟随施法者 = 7,
        目标静止 = 8,
    }

    /// <summary>
    /// 特效移动方式
    /// </summary>
    public enum FX_MOVE_TYPE
    {
        原地 = 0,
        跟踪 = 1,
        直飞 = 2,
        回旋飞 = 3,
        砸地板 = 4,
        弹道弯曲 = 7,
        抛物线 = 8,
        抛物线时间 = 9,
        跟踪零点 = 10,
        回旋飞EX = 11,
    }

    public enum SPEED_TYPE
    {
        普通,
        延迟,
    }
}
