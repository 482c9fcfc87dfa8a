/*
 * Exposes a bubble's owner, its id and its footprint as a circle on the ground plane. center maps
 * the transform's world x and z to the Vector2's x and y. radius reads the CapsuleCollider that
 * Awake caches.
 */
using MELRAVO.Game.Base;
using UnityEngine;

namespace MELRAVO.Game.Prop
{
    public class BubbleController : MonoBehaviour, ICircleRange
    {
        public int bubbleID = 0;
        public int ownerRoleID = 0;

        private CapsuleCollider _capCol;

        private Vector2 _center = Vector2.zero;
        public Vector2 center
        {
            get {
                _center.x = gameObject.transform.position.x;
                _center.y = gameObject.transform.position.z;
                return _center;
            }
        }

        public float radius
        {
            get { return _capCol.radius; }
        }

        private void Awake() {
            _capCol = gameObject.GetComponent<CapsuleCollider>();
        }

        public void SetBubbleID(int ownerRoleID, int bubbleID)
        {
            this.ownerRoleID = ownerRoleID;
            this.bubbleID = bubbleID;
        }

        /// <summary>
        /// _center is only a scratch value, rewritten on every read of center.
        /// </summary>
        private void Reset()
        {
            _center = Vector2.zero;
        }

        private void OnEnable()
        {
            Reset();
        }
    }
}
