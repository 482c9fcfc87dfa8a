/*
 * Value struct recording whether a hit landed, whether it crit, and its position.
 */
using UnityEngine;

namespace Zero.Game.Consts
{
    public struct HitInfo
    {
        public bool isHit;
        public bool isCrit;
        public Vector3 hitPos;
    }
}
