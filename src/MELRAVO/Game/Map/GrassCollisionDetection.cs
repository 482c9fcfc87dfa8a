/*
 * Sits on a grass's collision layer. When a collider tagged Player enters it, it looks up the
 * Player component on that collider's parent and reports the player's role id and the grass id to
 * MapCollisionHandler.HandlePlayerAndGrass in Lua. It keeps no record of targets, so every enter
 * event is reported.
 */
using UnityEngine;
using MELRAVO.Game.Map;
using MELRAVO.Game.Prop;
using MELRAVO.Game.Role;
using MELRAVO.Game.Role.Player;
using MELRAVO.Game.Utils;
using MELRAVO.Game.Base;

namespace MELRAVO.Game.Map
{
    public class GrassCollisionDetection : MonoBehaviour
    {
        CollisionRange _myCR;

        public Grass grass;

        void Awake()
        {
            _myCR = gameObject.GetComponent<CollisionRange>();
        }

        void OnTriggerEnter(Collider c)
        {
            GameObject targetGO = c.gameObject;
            if (targetGO == this.gameObject)
            {
                return;
            }

            if (IsPlayer(targetGO))
            {
                OnTriggerEnter_Player(grass, targetGO);
            }
        }

        static bool IsPlayer(GameObject target)
        {
            return target.CompareTag("Player");
        }

        void OnTriggerEnter_Player(Grass grass, GameObject targetGO)
        {
            // The Player-tagged collider is expected to be a direct child of the object that
            // carries the Player component.
            GameObject parentGO = targetGO.transform.parent.gameObject;
            if (null == parentGO)
            {
                Debug.LogErrorFormat("Can't find parent go, target name: {0}", targetGO.name);
                return;
            }

            Player player = parentGO.GetComponent<Player>();
            if (null == player)
            {
                Debug.LogErrorFormat("Can't find [Player] component!, target name: {0}", parentGO.name);
                return;
            }

            LuaScriptMgr.Instance.CallLuaFunction("MapCollisionHandler.HandlePlayerAndGrass", player.roleID, grass.id);
        }
    }
}
