/*
 * Sits on a grass's bubble-collision layer. When a collider tagged Bubble starts touching it, it
 * reports the grass id and that bubble's id to the Lua handler
 * MapCollisionHandler.HandleGrassAndBubble. Every entering object is remembered until it exits, so
 * each target is reported at most once per stay.
 */
using System.Collections.Generic;
using UnityEngine;
using MELRAVO.Game.Prop;

namespace MELRAVO.Game.Map
{
    public class GrassBubbleCollisionDetection : MonoBehaviour
    {
        /// <summary>
        /// Holds the objects currently inside the trigger, including non-bubble objects, which
        /// OnTriggerExit removes again.
        /// </summary>
        private Dictionary<GameObject, bool> _triggerTargetDict = new Dictionary<GameObject, bool>();

        public Grass grass;

        void OnTriggerEnter(Collider c)
        {
            GameObject targetGO = c.gameObject;
            if (targetGO == this.gameObject)
            {
                return;
            }

            if (_triggerTargetDict.ContainsKey(targetGO))
            {
                return;
            }

            // The object is recorded before the tag check, so a repeated enter without an exit is
            // ignored for any object.
            _triggerTargetDict.Add(targetGO, true);

            if (IsBubble(targetGO))
            {
                OnTriggerEnter_Bubble(targetGO);
            }
        }

        static bool IsBubble(GameObject target)
        {
            return target.CompareTag("Bubble");
        }

        void OnTriggerEnter_Bubble(GameObject targetGO)
        {
            BubbleController bc = targetGO.GetComponent<BubbleController>();
            if (null == bc)
            {
                Debug.LogErrorFormat("Can't find [BubbleController] component!, target name: {0}", targetGO.name);
                return;
            }

            LuaScriptMgr.Instance.CallLuaFunction("MapCollisionHandler.HandleGrassAndBubble", grass.id, bc.bubbleID);
        }

        void OnTriggerExit(Collider c)
        {
            GameObject targetGO = c.gameObject;
            if (!_triggerTargetDict.ContainsKey(targetGO))
            {
                return;
            }

            _triggerTargetDict.Remove(targetGO);
        }
    }
}
