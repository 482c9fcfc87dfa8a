using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// Keeps this object at a fixed world offset (followx, followy, followz) from the followed
    /// transform, after that one has moved in the frame. Does nothing while nothing is followed.
    /// </summary>
    public class Follow : MonoBehaviour
    {
        public Transform follows;
        public float followx;
        public float followy;
        public float followz;

        void LateUpdate()
        {
            if (follows == null)
            {
                return;
            }
            transform.position = follows.position + new Vector3(followx, followy, followz);
        }
    }
}
