using UnityEngine;

namespace Zero.Game.Consts
{
    /// <summary>
    /// 拾取目标类型
    /// </summary>
    public enum SELTARGET_TYPE
    {
        /// <summary>
        /// The order sets each value; 仅目标 and 仅坐标 fail the pick outright when they can't get what
        /// they need.
        /// </summary>
        目标与坐标,//可以获取目标，也可以获取坐标
        仅目标,    //只能获取目标，如果获取不了目标，当次拾取失败
        仅坐标,    //只能获取坐标，如果获取不了坐标，拾取失败
        目标坐标与随机坐标  //既可以获取目标 //也可以获取一个随机坐标
    }
}
