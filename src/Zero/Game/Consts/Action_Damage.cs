/*
 * Lists damage delivery shapes and a value struct for one damage result; copying the struct copies
 * only the list reference, so copies share buff IDs.
 */
using UnityEngine;
using Zero.Game;
using Zero.Utils;
using Zero.Game.Role;
using MELRAVO.Game.Base;
using System.Collections.Generic;
using Zero.Game.Consts;

namespace Zero.Game.Consts
{
    /// <summary>
    /// 企划说不让按解释的来。。
    /// </summary>
    public enum DAMAGE_TYPE
    {
        /// <summary>
        /// Single target is 0; the three AOE shapes follow as 1 to 3.
        /// </summary>
        单体,
        AOE_圆形,
        AOE_矩形,
        AOE_扇形,
    }
    public struct SkillDamageData
    {
        /// <summary>
        /// 伤害数据包体
        /// </summary>
        public int damage;//伤害值

        public bool isMiss;//是否闪避

        public bool isCrit;//暴击

        /// <summary>
        /// 通过BUFF(直接生效)ID
        /// </summary>
        public List<int> buff_pass;
    }
}
