/*
 * Two map enums: atlas choices for ground elements, and food sizes valued 1 to 3 with no zero
 * member.
 */
using UnityEngine;
using Zero.Utils;
using Zero.Game;
using MELRAVO.Game.Base;
using Zero.Game.Map;
using MELRAVO.Game.Utils;

namespace MELRAVO.Game.Map
{
    public enum ElementAtlasType
    {
        Grass,  //草
        Grass2,  //草2
    }

    public enum FoodType
    {
        Small = 1,
        Middle = 2,
        Big = 3,
    }
}
