/*
 * Moves a player object along a joystick-style direction at a set speed, with an optional linear
 * slowdown to a stop, and keeps three optional transforms (arrow, direction marker, rolling body)
 * in step with that motion. Move and SetSpeedCoef set the target direction and speed, Brake starts
 * the slowdown, and Stop clears all motion state. ManualUpdate drives UpdateMove, which turns the
 * arrow toward the target and applies braking. It then rolls the rotate target and writes the new
 * position, clamped by MapUtils against the range object given to SetRangeObj. Movement advances
 * only through ManualUpdate.
 */
using MELRAVO.Game.Base;
using MELRAVO.Game.Map;

namespace MELRAVO.Game.Role.Player
{
    public class PlayerMotion : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Threshold for two things: snapping the arrow onto the target (squared distance of
        /// forward vectors) and ending a brake once speed falls to it.
        /// </summary>
        private const float EPSILON = 0.001f;

        public float gravity = -9.8f;         // 重力
        public float inertialTime = 0.2f;     // 惯性刹车时间
        public float arrowSpeed = 90f;        // 方向箭头更新速度
        public float rotMoveRatio = 72f;      // 旋转的移动修正值=od/(2*pi*r)，弃用。该值是旧模型的值（模型不同该值不同）

        /// <summary>
        /// When true, ManualUpdate is skipped while this component is disabled; when false it runs
        /// even on a disabled component, though never on an inactive GameObject.
        /// </summary>
        public bool enabledForManualUpdate = true;

        /// <summary>
        /// Changing this takes effect only on the next SetSpeedCoef or Move, which recompute
        /// _curSpeed.
        /// </summary>
        public float baseSpeed;
        private float _speedCoef = 1f;
        private float _curSpeed;

        private UnityEngine.Vector3 _targetDir = UnityEngine.Vector3.zero; // 目标方向，_curDir的缓动
        private UnityEngine.Vector3 _curDir = UnityEngine.Vector3.zero;    // 影响箭头方向
        // 下面2个变量 由 _curDir 的改变驱动
        private UnityEngine.Vector3 _curDirGlobal = UnityEngine.Vector3.zero; // 影响实际移动方向
        private UnityEngine.Vector3 _rotMotionAxis = UnityEngine.Vector3.zero;    // 影响移动部件旋转的旋转轴方向

        // 缓动旋转的部件模型(球体模型)
        public UnityEngine.Transform arrowTarget; 
        public UnityEngine.Transform dirTarget;
        public UnityEngine.Transform rotateTarget;

        private float _beginBrakeTime; // 开始惯性刹车的时间
        /// <summary>
        /// Time elapsed since Brake, summed from the deltaTime values passed to UpdateMove rather
        /// than read from the clock.
        /// </summary>
        private float _brakeDeltaTime; // 刹车的时间间隔
        private float _beginBrakeSpeed;   // 开始惯性刹车的初速度
        private bool _bBraking;

        private ICircleRange _rangeObj;

        public float curSpeed { get { return _curSpeed; } }
        public float speedCoef { get { return _speedCoef; } }

        public UnityEngine.Vector3 targetDir { get { return _targetDir; } }

        public void SetRangeObj(ICircleRange rangeObj)
        {
            _rangeObj = rangeObj;
        }

        public void ManualUpdate(float deltaTime)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            if (enabledForManualUpdate && !enabled)
            {
                return;
            }

            UpdateMove(deltaTime);
        }

        // 移动分两个部分，Render Node and Logic Node(对应与摇杆方向和摇杆大小)
        // Render Node 根据摇杆方向旋转的球体(有向箭头？？)
        // Logic Node 逻辑玩家直接执行方向、速度变化，但是如果有正交摄像机那么这就是视觉效果??

        // 摇杆移动方向
        public void Move(UnityEngine.Vector3 dir, float speedCoef = 1f)
        {
            // The direction is in the object's local space. It becomes the current direction at
            // once only when there is none; otherwise the next UpdateArrowTarget adopts it.
            _targetDir = dir;

            // A zero dir with no current direction leaves every vector zero, so UpdateMove keeps
            // returning early.
            if (UnityEngine.Vector3.zero == _curDir)
            {
                SetCurDir(dir);
            }

            SetSpeedCoef(speedCoef);

            // Any brake in progress ends, so speed jumps back to baseSpeed * speedCoef.
            CancelBrake();
        }

        public void SetSpeedCoef(float speedCoef)
        {
            _speedCoef = speedCoef;
            // Example: baseSpeed 5 and speedCoef 0.5 give _curSpeed 2.5.
            _curSpeed = baseSpeed * speedCoef;
        }

        public void Brake()
        {
            _beginBrakeTime = UnityEngine.Time.time;
            _brakeDeltaTime = 0;
            // The slowdown starts from the current speed, so calling Brake again restarts it from
            // the already reduced value.
            _beginBrakeSpeed = _curSpeed;
            _bBraking = true;
        }

        public bool IsBraking()
        {
            return _bBraking;
        }

        public void Stop()
        {
            _curSpeed = 0f;

            // With these zero, UpdateMove returns early and IsStoped is true until Move is called
            // again.
            _targetDir = _curDir = _curDirGlobal = _rotMotionAxis = UnityEngine.Vector3.zero;
            CancelBrake();
        }

        public bool IsStoped()
        {
            // Exact comparison; true after Stop, or after a zero speedCoef or baseSpeed.
            return 0f == _curSpeed;
        }

        private void SetCurDir(UnityEngine.Vector3 dir)
        {
            // Skips recomputing the world vectors and leaves dirTarget untouched when the
            // direction has not changed.
            if (dir == _curDir)
            {
                return;
            }

            _curDir = dir;
            // For a zero dir this stays zero, because Unity normalizes a zero vector to zero; that
            // zero is the idle signal UpdateMove checks.
            _curDirGlobal = gameObject.transform.TransformDirection(dir).normalized;

            // 旋转轴方向为(0,-1,0)，对当前固定视角的世界坐标旋转轴方向
            // 左右旋转为Z轴方向
            _rotMotionAxis = gameObject.transform.TransformDirection(UnityEngine.Vector3.Cross(dir, UnityEngine.Vector3.down)).normalized;

            // dir为UnityEngine.Vector3.zero时不更新该值
            if (null != dirTarget && UnityEngine.Vector3.zero != dir)
            {
                dirTarget.transform.forward = dir;
            }
        }

        private void CancelBrake()
        {
            _beginBrakeTime = 0;
            _brakeDeltaTime = 0;
            _beginBrakeSpeed = 0;
            _bBraking = false;
        }


        // 缓动的目标方向
        private void UpdateArrowTarget(float deltaTime)
        {
            if (null != arrowTarget && UnityEngine.Vector3.zero != _targetDir)
            {
                // forward 是游戏对象的前向局部方向
                // 计算出需要一个forward需要旋转的局部角度,并用欧拉角直接修改forward方向
                if ((arrowTarget.transform.forward - _targetDir).sqrMagnitude > EPSILON)
                {
                    float sign = SignedAngle(arrowTarget.transform.forward, _targetDir, UnityEngine.Vector3.up);
                    // The turn per call is capped. With arrowSpeed 90 and deltaTime 0.02 the arrow
                    // turns at most 1.8 degrees, and a remaining angle of 1 degree turns exactly
                    // 1.
                    float step = UnityEngine.Mathf.Sign(sign) * UnityEngine.Mathf.Min(UnityEngine.Mathf.Abs(sign), arrowSpeed * deltaTime);
                    arrowTarget.transform.Rotate(arrowTarget.transform.up, step, UnityEngine.Space.Self);
                }
                else
                {
                    // Close enough: snap exactly onto the target so the arrow does not hover just
                    // short of it.
                    arrowTarget.transform.forward = _targetDir;
                }
            }

            // The movement direction follows the target immediately; only the arrow eases toward
            // it.
            if (_curDir != _targetDir)
            {
                SetCurDir(_targetDir);
            }
        }

        private void UpdateRotateTarget(float deltaTime)
        {
            if (null == rotateTarget)
            {
                return;
            }

            if (UnityEngine.Vector3.zero != _rotMotionAxis)
            {
                // Example: rotMoveRatio 72, speed 5 and deltaTime 0.02 roll the body 7.2 degrees
                // this call.
                rotateTarget.transform.Rotate(_rotMotionAxis, rotMoveRatio * _curSpeed * deltaTime, UnityEngine.Space.World);
            }
        }

        private void UpdateMove(float deltaTime)
        {
            if (UnityEngine.Vector3.zero == _curDirGlobal)
            {
                return;
            }

            UpdateArrowTarget(deltaTime);

            //  v = v0 + at (速度越小，刹车时间越长)
            if (IsBraking())
            {
                float dt = deltaTime;
                // a = -beginSpeed / inertialTime. With a start speed of 10 and inertialTime 0.2, a
                // is -50, so one 0.02 s frame leaves speed 9 and speed reaches zero 0.2 s after
                // Brake.
                float a = (0 - _beginBrakeSpeed) / inertialTime;
                

                // Speed at the start of this frame is recomputed from elapsed brake time instead
                // of read from _curSpeed.
                float v0 = _beginBrakeSpeed + a * _brakeDeltaTime;
                _curSpeed = v0 + a * dt;

                if (_curSpeed <= EPSILON)
                {
                    // Stop clears the directions, so the position does not advance in the frame
                    // the brake ends.
                    Stop();
                    return;
                }

                _brakeDeltaTime += deltaTime;
            }

            UpdateRotateTarget(deltaTime);

            UnityEngine.Vector3 pos = transform.position;
            pos += _curDirGlobal * _curSpeed * deltaTime;
            // The candidate position goes to the clamp, and its return value becomes the new
            // position.
            transform.position = MapUtils.Instance.ClampRangeObjPos(_rangeObj, ref pos);
        }

        // [-180,180]
        // 这条定理是空间向量夹角的推广，叉积的作用是右手大拇指在前(n = 大拇指朝向, 判断from x to > 0， < 0)
        // 结论： 若n与planeUp相同那么得到的为顺时针，不同得到的为逆时针
        private static float SignedAngle(UnityEngine.Vector3 from, UnityEngine.Vector3 to, UnityEngine.Vector3 n)
        {
            // Vector3.Angle gives unsigned degrees from 0 to 180. The sign comes from the dot of n
            // with the cross product, and Mathf.Sign returns 1 for 0, so parallel or opposite
            // vectors give a positive result.
            float theta = UnityEngine.Vector3.Angle(from, to);
            UnityEngine.Vector3 cross = UnityEngine.Vector3.Cross(from, to);
            float sign = UnityEngine.Mathf.Sign(UnityEngine.Vector3.Dot(n, cross));
            float rad = (sign * theta);

            return rad;
        }

    }
}
