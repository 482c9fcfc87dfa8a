/*
 * Moves the object along a direction at a set speed. It can also turn one transform to face that
 * direction and spin another as it travels. Move sets the direction and an optional time at which
 * braking begins. Each frame, from Update or ManualUpdate, the component turns its targets, checks
 * that time, advances the position and clamps it to the map range through MapUtils. Braking lowers
 * the speed linearly to zero over inertialTime seconds, and then Stop zeroes the motion and raises
 * OnStop.
 */
using MELRAVO.Game.Base;
using UnityEngine;
using MELRAVO.Game.Map;

namespace MELRAVO.Game.Role
{
    [RequireComponent(typeof(CharacterController))]
    public class CCMotion : MonoBehaviour
    {
        public float moveSpeed = 5.0f;
        public float gravity = -9.8f;
        public float inertialTime = 0.2f;
        public float rotMoveRatio = 72.0f;
        public float forwardRotSpeed = 90.0f;
        public bool moveOnlyGrounded = false;

        public Transform rotateTarget = null;
        public Transform forwardTarget = null;

        public bool enabledForManualUpdate = true;

        public delegate void StopHandler(CCMotion ccMotion);
        public StopHandler OnStop;

        private Vector3 _localDir = Vector3.forward;

        /// <summary>
        /// With this duration, Move leaves _beginBrakeTime at 0, and CheckMoveDuration never acts
        /// on 0.
        /// </summary>
        private static readonly float _MoveDuration_Forever = -1.0f;

        private CharacterController _cc;
        private Vector3 _motion = Vector3.zero;
        private Vector3 _curDirGlobal = Vector3.zero;
        private Vector3 _rotMotionAxis = Vector3.zero;
        private float _curSpeed = 5.0f;
        private float _beginBrakeTime = 0.0f;
        private float _brakeDeltaTime = 0.0f;
        private float _beginBrakeSpeed = 0.0f;
        private bool _bBraking = false;

        private ICircleRange _rangeObj = null;

        private void Awake()
        {
            _cc = gameObject.GetComponent<CharacterController>();
        }

        public void SetRangeObj(ICircleRange rangeObj)
        {
            this._rangeObj = rangeObj;
        }

        public void ManualUpdate(float deltaTime)
        {
            if (!gameObject.activeInHierarchy) {
                return;
            }

            // With enabledForManualUpdate false, this method still drives a disabled component.
            // With it true, a disabled component is skipped.
            if (enabledForManualUpdate && !enabled) {
                return;
            }

            HandleForwardTarget(deltaTime);
            HandleRotateTarget(deltaTime);

            // 检查是否需要刹车
            CheckMoveDuration(deltaTime);

            HandleMove(deltaTime);
        }

        private void Update()
        {
            if (!gameObject.activeInHierarchy) {
                return;
            }

            if (enabledForManualUpdate && !enabled) {
                return;
            }

            HandleForwardTarget(Time.deltaTime);
            HandleRotateTarget(Time.deltaTime);

            // 检查是否需要刹车
            CheckMoveDuration(Time.deltaTime);

            HandleMove(Time.deltaTime);
        }

        public void Move(Vector3 localDir, float duration)
        {
            if (moveOnlyGrounded && !_cc.isGrounded) {
                return;
            }
            CancelBrake();
            // -1表示一直移动
            if (_MoveDuration_Forever == duration) {
                _beginBrakeTime = 0.0f;
            } else {
                // A duration of 2 at Time.time 10 makes braking begin at 12. A duration of 0
                // brakes at the next frame check.
                _beginBrakeTime = Time.time + duration;
            }

            if (_curSpeed != moveSpeed) {
                _curSpeed = moveSpeed;
            }
            ChangeDir(localDir);
            _curDirGlobal = gameObject.transform.TransformDirection(localDir).normalized;
            // The spin axis is perpendicular to both the move direction and down. A localDir of
            // forward gives the object's right axis, in world space.
            _rotMotionAxis = gameObject.transform.TransformDirection(Vector3.Cross(localDir, Vector3.down));
        }

        public void Move(Vector3 localDir)
        {
            Move(localDir, _MoveDuration_Forever);
        }

        public void Brake()
        {
            _beginBrakeTime = Time.time;
            _brakeDeltaTime = 0.0f;
            _beginBrakeSpeed = _curSpeed;
            _bBraking = true;
        }

        public bool IsBraking()
        {
            return _bBraking;
        }

        public void Stop()
        {
            _curSpeed = 0.0f;
            _localDir = _curDirGlobal = _rotMotionAxis = Vector3.zero;
            CancelBrake();
            if (null != OnStop) {
                OnStop(this);
            }
        }

        public void ChangeDir(Vector3 localDir)
        {
            _localDir = localDir;
        }

        /// <summary>
        /// Returns the angle in degrees from from to to, signed by which side of n the cross
        /// product lies on. Mathf.Sign returns 1 for 0, so parallel vectors give a positive sign.
        /// </summary>
        private float SignedAngle(Vector3 from, Vector3 to, Vector3 n)
        {
            // angle in [0,180]
            float angle = Vector3.Angle(from, to);

            // cross is anti-commutative, which means the order of from and to matter.
            Vector3 cross = Vector3.Cross(@from, to);

            // dot product to compare with a reference vector n
            float sign = Mathf.Sign(Vector3.Dot(n, cross));

            float signedAngle = sign * angle;
            return signedAngle;
        }

        private void CancelBrake()
        {
            _beginBrakeTime = 0.0f;
            _brakeDeltaTime = 0.0f;
            _beginBrakeSpeed = 0.0f;
            _bBraking = false;
        }

        private void CheckMoveDuration(float deltaTime)
        {
            // 确保不在刹车中
            if (_beginBrakeTime > 0.0f && _beginBrakeTime <= Time.time && !IsBraking()) {
                Brake();
            }
        }

        private void HandleMove(float deltaTime)
        {
            if (Vector3.zero == _curDirGlobal) {
                return;
            }
            if (IsBraking()) {
                float dt = deltaTime;
                // Example: a start speed of 5 with inertialTime 0.2 gives a = -25. On a 0.02 s
                // frame after 0.1 s of braking, v is 2.5 and the new speed is 2.0. Stop runs once
                // the speed falls to 0.001 or below.
                float a = (0.0f - _beginBrakeSpeed) / inertialTime;
                float v = _beginBrakeSpeed + a * _brakeDeltaTime;
                float ds = v + a * dt;
                _curSpeed = ds;
                if (_curSpeed <= 0.001f) {
                    Stop();
                    return;
                }
                _brakeDeltaTime += deltaTime;
            }

            Vector3 pos = transform.position;
            pos += (_curDirGlobal * _curSpeed * deltaTime);
            // The circle of _rangeObj is kept inside the map bounds. A null _rangeObj clamps only
            // the point itself.
            transform.position = MapUtils.Instance.ClampRangeObjPos(_rangeObj, ref pos);
        }

        private void HandleRotateTarget(float deltaTime)
        {
            if (null == rotateTarget) {
                return;
            }
            if (Vector3.zero != _rotMotionAxis) {
                // Spins rotMoveRatio degrees per unit moved. At speed 5 with the default of 72,
                // that is 360 degrees per second.
                rotateTarget.transform.Rotate(_rotMotionAxis, rotMoveRatio * _curSpeed * deltaTime, Space.World);
            }
        }

        private void HandleForwardTarget(float deltaTime)
        {
            if (null == forwardTarget) {
                return;
            }
            if (forwardTarget.transform.forward != _localDir) {
                float signedAngle = SignedAngle(forwardTarget.transform.forward, _localDir, Vector3.up);
                // Turns by the fraction min(1, forwardRotSpeed * deltaTime) of the remaining
                // angle. At the default of 90, any frame of 1/90 s or longer turns the full angle
                // at once.
                forwardTarget.transform.Rotate(forwardTarget.transform.up, signedAngle * Mathf.Min(1.0f, forwardRotSpeed * deltaTime), Space.Self);
            }
        }

        private void OnEnable()
        {
            Reset();
        }

        /// <summary>
        /// Runs on every enable. _curSpeed goes back to 5 rather than to moveSpeed, and Move copies
        /// moveSpeed in later.
        /// </summary>
        public void Reset()
        {
            _localDir = Vector3.forward;
            _motion = Vector3.zero;
            _curDirGlobal = Vector3.zero;
            _rotMotionAxis = Vector3.zero;
            _curSpeed = 5.0f;
            _beginBrakeTime = 0.0f;
            _brakeDeltaTime = 0.0f;
            _beginBrakeSpeed = 0.0f;
            _bBraking = false;
        }
    }
}
