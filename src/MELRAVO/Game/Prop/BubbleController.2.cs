/*
 * Holds a bubble's id and its owner's role id, which SetBubbleID sets together, and derives the
 * bubble's circle from its transform.
 */
using UnityEngine;

namespace MELRAVO.Game.Prop
{
    /// <summary>
    /// 职责:
    /// * 处理泡泡机的动画和效果等
    /// 
    /// 设计:
    /// * 使用顺序:(1)在编辑器布好场景;(2)挂上该类特化;(3)设置必要参数 
    /// </summary>
    public class BubbleController : MonoBehaviour
    {
        public int bubbleID;
        public int ownerRoleID = -1;

        public void SetBubbleID(int bubbleID, int ownerRoleID)
        {
            this.bubbleID = bubbleID;
            this.ownerRoleID = ownerRoleID;
        }

        public Vector3 center { get { return transform.position; } }
        /// <summary>
        /// The radius is half of the x scale, so a localScale.x of 3 gives 1.5; the y and z scale
        /// are ignored.
        /// </summary>
        public float radius { get { return transform.localScale.x / 2.0f; } }
    }
}
