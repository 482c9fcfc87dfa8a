/*
 * MonoBehaviour for one piece of food on the map. It exposes a fixed-radius circle for range
 * checks and asks FoodMgr to remove it by id when its position tween reports that it has
 * disappeared.
 */
using UnityEngine;
using MELRAVO.Game.Base;

namespace MELRAVO.Game.Map
{
    public class Food : MonoBehaviour, ICircleRange
    {
        public int id;
        public CollisionRange collisionRange;
        public TweenPosition tweenPosCom;
        public SpriteRenderer sprRenderer;
        public FoodType type = FoodType.Small;

        private Vector2 _center = Vector2.zero;

        /// <summary>
        /// Projects the world position onto the ground plane: world x becomes x and world z becomes
        /// y. The same cached vector is overwritten on every read.
        /// </summary>
        public Vector2 center
        {
            get
            {
                _center.x = gameObject.transform.position.x;
                _center.y = gameObject.transform.position.z;
                return _center;
            }
        }

        public float radius
        {
            get
            {
                return 0.367f;
            }
        }

        private void Start()
        {
            sprRenderer = GetComponent<SpriteRenderer>();
        }

        /// <summary>
        /// Copies only id and type; components, transform and sprite are left to the caller.
        /// </summary>
        public void CopyInfos(Food other)
        {
            id = other.id;
            type = other.type;
        }

        public void AddTweenPosCallback()
        {
            if (null != tweenPosCom)
            {
                tweenPosCom.onDisappear = new TweenPosition.DisappearHandle(OnTweenPosDisapeared);
            }
        }

        private void OnTweenPosDisapeared(GameObject go)
        {
            FoodMgr.Instance.RemoveFood(id);
        }
    }
}
