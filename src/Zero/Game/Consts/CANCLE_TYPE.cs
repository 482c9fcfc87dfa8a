using UnityEngine;

namespace Zero.Game.Consts
{
    /// <summary>
    /// 解除状态类型
    /// </summary>
    public enum CANCLE_TYPE
    {
        /// <summary>
        /// Values 0 to 4 run in order, 9 is set explicitly, and 无法取消 follows it and so is 10.
        /// </summary>
        任意行为取消,//解除任意行为
        任意技能取消,//解除任意技能
        被打断取消,  //当前状态为打断
        被沉默取消,  //当前状态为沉默
        被击晕取消,  //当前状态为击晕
        绝对抵抗 = 9,    //解除所有状态,只要在身上
        无法取消,    //匹配取消状态
    }

}
