/*
 * Carries one grass spawn's arguments (id, position, volume, scale, and an int invincibility flag)
 * from GrassMgr.AddGrass through GrassObjectPool to its load callback; it counts as valid only
 * when grassID is nonzero.
 */
using Pathfinding.Ionic.Zip;
using UnityEngine;
using MELRAVO;
using MELRAVO.Game.Utils;
using Zero.ZeroEngine.Base;

namespace MELRAVO.Game.Map
{
    public struct AddGrassParams : IInst
    {
        public int grassID;
        public Vector3 pos;
        public float volumn;
        public float scale;
        public int isInvincible;

        #region Implementation of IInst

        public bool IsValid()
        {
            return !(0 == grassID);
        }

        public void OnBeforeBeingUsed()
        {

        }

        public void OnAfterBeingUsed()
        {

        }

        #endregion
    }
}
