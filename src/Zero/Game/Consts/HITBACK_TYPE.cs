/*
 * Four knockback modes: push or pull, from a center or current facing.
 */
using UnityEngine;

namespace Zero.Game.Consts
{
    /// <summary>
    /// 击退方式
    /// </summary>
    public enum HITBACK_TYPE
    {
        中心击退,
        当前朝向击退,
        中心牵引,
        当前朝向牵引,
    }

}
