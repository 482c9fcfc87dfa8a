/*
 * Lists resource kinds the game can preload; members count up from zero, Player through Name.
 */
using Zero.Game;
using UnityEngine;
using Zero.Utils;
using MELRAVO.Game.Utils;
using MELRAVO.Game;
using MELRAVO.Game.Base;
using MELRAVO.Game.Map;

namespace MELRAVO.Game
{
    public enum PreloadResType
    {
        Player,//默认人物
        Food,//食物
        Bubble,//气泡
        JoyStick,
        Grass,   //草
        Name
    }
}
