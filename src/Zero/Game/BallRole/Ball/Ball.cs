/*
 * Tags a ball with its account and role indices and records its spawn time, so IsEnableFuse can
 * report whether fuseCD seconds have passed since Birth.
 */
using UnityEngine;

namespace Zero.Game.BallRole.Ball
{
    public class Ball : MonoBehaviour
    {
        // index to Zero.Game.Control.PlayerControl.playerControls
        public int accountID;

        // index to Zero.Game.Combat.CombatRolesManager.combatRoles
        public int roleID;
        public float fuseCD;

        private float _birthTime;

        void Awake()
        {
        }

        public void SetAccountAndRoleID(int accountID, int roleID)
        {
            this.accountID = accountID;
            this.roleID = roleID;
        }

        public void Birth()
        {
            _birthTime = Time.time;
        }

        public bool IsEnableFuse()
        {
            // For example, a ball born at 10 s with fuseCD 1.5 returns true from 11.5 s; if Birth
            // was never called, the time counts from 0.
            return Time.time - _birthTime >= fuseCD;
        }
    }
}
