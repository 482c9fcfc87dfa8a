/*
 * Scene context kinds; None is -1, the others are 1 to 3, and Login jumps to 100.
 */
using UnityEngine;
using Zero.Game.Role;
using MELRAVO.Game.Utils;
using Zero.Utils;
using MELRAVO.Game.Base;
using Zero.Game.Skill;
using Zero.Game.Consts;

namespace Zero.Game.Role
{
    public enum ACType
    {
        None = -1,
        City = 1,//城镇
        Show = 2,//展示
        Battle = 3,//战斗
        Login = 100,//登录界面
    }
}
