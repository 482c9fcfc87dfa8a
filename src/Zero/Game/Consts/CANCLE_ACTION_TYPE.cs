using Zero.Game.Role;
using UnityEngine;
using MELRAVO.Game.Base;

namespace Zero.Game.Consts
{
    /// <summary>
    /// 搜索任意行为/打断行为是否可以禁用当前行为（当前行为处于相应状态则可以执行搜索行为，不处于相应状态则不可以）
    /// </summary>
    public enum CANCLE_ACTION_TYPE
    {
        /// <summary>
        /// Values are meant to match CANCLE_TYPE, with 0 to 4 and then 9, so keep the two enums
        /// aligned when editing either.
        /// </summary>
        任意行为,//任意行为状态
        任意技能,//任意技能状态
        被打断,  //打断状态
        被沉默,  //沉默状态
        被击晕,  //击晕状态
        绝对控制 = 9,//绝对控制状态
    }
}
