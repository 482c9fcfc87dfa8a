/*
 * Moves this object onto a target object. Update snaps it to the target every frame while moving
 * is enabled, and setTarget can apply one eased step. The eased step picks a speed from twelve
 * bands keyed on squared distance and clamps the move so it never passes the target. A static
 * instance is set in Start so other code can reach it.
 */
using UnityEngine;

namespace Zero.TelnoLio.Utils
{
    public class CameraFollow : MonoBehaviour
    {
        private GameObject _target;
        private GameObject _originTar;
        public static CameraFollow instance;
        private bool _canMove = false;
        private const float _constIgnoreDiff = 0.2f;
        private const float _constSqrIgnoreDiff = 0.040000003f;
        /// <summary>
        /// 分12段，表头内部从低到高排列
        /// </summary>
        private static float[]  _constFollowSpeed = {  0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1, 2, 4, 5, 8, 16, 100 };

        /// <summary>
        /// 中间差值，越大，移动越快
        /// </summary>
        private static float[]  _constChangeValve = {0.5f, 0.6f, 1, 1.5f, 2, 2.5f, 4f, 5f, 6f, 6.5f, 7 , 7.5f };

        private static float[]  _constSqrChangeValve =
        {
            _constChangeValve[0] * _constChangeValve[0],
            _constChangeValve[1] * _constChangeValve[1],
            _constChangeValve[2] * _constChangeValve[2],
            _constChangeValve[3] * _constChangeValve[3],
            _constChangeValve[4] * _constChangeValve[4],
            _constChangeValve[5] * _constChangeValve[5],
        };
        private const int _constPartNum = 12;
        private float _followSpeed = 1;

        private void Start()
        {
            instance = this;
        }

        private void Update()
        {
            // setPosImm reads _target, so this null check keeps it from failing after a null
            // target is set.
            if (_canMove && _target != null)
            {
                setPosImm();
            }
        }

        private void updateCurrentPos()
        {
            Vector3 dir = _target.transform.position - transform.position;

            float num = dir.sqrMagnitude;
            float speed = _constFollowSpeed[_constPartNum - 1];
            int i;
            // The first threshold that is not below the squared distance picks the speed. A
            // distance of 1 squares to 1, which matches index 2 and gives speed 0.7.
            for (i = 0; i < _constPartNum; i++)
            {
                if (num <= _constChangeValve[i])
                {
                    speed = _constFollowSpeed[i];
                    break;
                }
            }

            _followSpeed = speed;

            Vector3 dis = dir.normalized * _followSpeed * Time.deltaTime;

            // If this frame's step is shorter than the remaining distance, move by the step;
            // otherwise land on the target so the move does not overshoot.
            if (dis.sqrMagnitude < num)
            {
                transform.position += dis;
            }
            else
            {
                transform.position = _target.transform.position;
            }
        }

        public void setTarget(GameObject tag, bool imm = false)
        {
            _canMove = true;
            _originTar = _target = tag;
            // The eased step runs only when imm is set and the target is not null.
            if (imm && _target != null)
            {
                updateCurrentPos();
            }
        }

        public void setPosImm()
        {
            transform.position = _target.transform.position;
        }

        public void setCanMove(bool value)
        {
            _canMove = value;
        }
    }
}
