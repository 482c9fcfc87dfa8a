/*
 * Moves an object smoothly toward positions and velocities pushed in from outside, and spins its
 * visual layers to match. SetTargetPos, SetVelocity and SplitMove only store state. Each frame,
 * Update passes a smoothed delta to ManualUpdate, which advances the position, then turns the
 * arrow, then rolls the model. Normal movement pushes a target point forward by velocity and lerps
 * toward it, using a speed-banded coefficient table that is loaded once from Lua and shared by
 * every instance. A SplitMove instead follows a constant-acceleration curve for a fixed duration,
 * then hands any leftover frame time back to normal movement.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using MELRAVO.Game.Base;
using MELRAVO.Game.Map;
using MELRAVO.Game.Role.Player;
using MELRAVO.Game.Utils;

namespace MELRAVO.Game.Role
{
	public class FollowMove : MonoBehaviour 
	{
		// about targetArrow motion
		public Transform arrowTarget;
		public float arrowSpeed = 90.0f;
		/// <summary>
		/// Pending heading for the arrow to turn toward. Zero means the arrow has nothing left to
		/// do.
		/// </summary>
		private Vector3 _arrowTargetDir = Vector3.zero;

		// about model rotation motion
		public Transform dirTarget;
		public Transform rotateTarget;
		public static int splitRotType = 1;
		public float rotMoveRatio = 72f;	
		public float rotMoveVarietyRatio = 0.1f;
		/// <summary>
		/// Spin-speed factor written by UpdateMove or UpdateSplitMove each frame and read by
		/// UpdateRotateTarget.
		/// </summary>
		private float _rotMoveCoef = 0.0f;
		public static float rotSettingCoef = 1f;

		// move value
		private Vector3 _targetPos = Vector3.zero;
		/// <summary>
		/// Last horizontal velocity received. UpdateMove adds velocity * deltaTime to _targetPos
		/// every frame, so the target keeps drifting between updates.
		/// </summary>
		private Vector3 _normalVelocity = Vector3.zero;

		// about split move
		private float _splitRemainingTime = 0.0f;
		/// <summary>
		/// Velocity at the current point of the split curve. UpdateSplitMove steps it by _splitA
		/// each frame; _splitRemainingTime above is in seconds.
		/// </summary>
		private Vector3 _splitCurV = Vector3.zero;
		private Vector3 _splitVt = Vector3.zero;
		private Vector3 _splitA = Vector3.zero;
		private Vector3 _splitRotA = Vector3.zero;
		private Vector3 _splitRotCurV = Vector3.zero;

		// other
		private Transform _transform;
		private bool _bInitPos = false;
		
		// object which is the move target will apply
		private ICircleRange _rangeObj;

		// move coefficient list
		private static bool _bMoveCoefInited = false;
		/// <summary>
		/// Flat list read in triples: squared-distance threshold, move factor, rotation factor. It
		/// is static, so every instance uses the same bands.
		/// </summary>
		private static List<float> _moveCoefList = new List<float>();

		private void Start()
		{
			// The first Start to run fills the shared table. Each Lua number is divided by 10000,
			// so 5000 becomes 0.5.
			if (!_bMoveCoefInited)
			{
				_moveCoefList = new List<float>();
				LuaTable tableMoveCoef = LuaScriptMgr.Instance.CallLuaFunction("FormulaMgr.GetFollowMoveCoef")[0] as LuaTable;
				double[] doubleArr = tableMoveCoef.ToArray<double>();
				foreach(double value in doubleArr) {
					float fValue = (float)value / 10000.0f;
					_moveCoefList.Add(fValue);
				}
				_bMoveCoefInited = true;
			}
		}

		// set the move target object 
		public void SetRangeObj(ICircleRange rangeObj)
		{
			_rangeObj = rangeObj;
		}

		// set the diret that move to
		public void SetTargetPos(Vector3 pos)
		{
			// With acceptData false, incoming data is dropped, but motion continues from the state
			// already stored.
			if (!acceptData)
			{
				return;
			}
			_targetPos = pos;
            _targetPos.y = _transform.position.y;
			// The first target after Reset snaps the transform there instead of sliding in from
			// its old position.
			if (!_bInitPos)
			{
				_transform.position = pos;
				_bInitPos = true;
			}
		}

		public void SetVelocity(Vector3 velocity)
		{
			if (!acceptData)
			{
				return;
			}
            velocity.y = 0;   // no need y velocity
			bool bArrowChange = (velocity != _normalVelocity);
			// The arrow is retargeted only for a non-negligible velocity that differs from the
			// previous one by more than the threshold. A stop (zero velocity) leaves the arrow on
			// its last heading.
			if (bArrowChange && velocity.sqrMagnitude > 0.001f)
			{
				if ((velocity - _normalVelocity).sqrMagnitude > 0.001f)
				{
					_arrowTargetDir = velocity;
				}
			}
			_normalVelocity = velocity;
			SetDir(velocity.normalized);
		}

		public void SplitMove(int x, int z, int tx, int tz, int duration)
		{
			if (!acceptData)
			{
				return;
			}
			// duration is in milliseconds.
			_splitRemainingTime = duration / 1000.0f;
            Vector3 targetPos = ProtoUtils.ToVec3(tx, tz);
            targetPos.y = _transform.position.y;
            Vector3 diff = targetPos - _transform.position;

			# region about Split Movement
			// vt = v0 at t=0
			_splitVt = _normalVelocity.magnitude * diff.normalized;

			// v(t) = a * t + vt
			// s(t) = vt * t + (a * t^2) / 2
			// when t = duration;
			// get: vt = 2s / duration - v(t)
            Vector3 vt = 2.0f * diff / _splitRemainingTime - _splitVt;
            // The curve starts at vt = 2s/T − end speed and changes uniformly to _splitVt, the
            // current speed aimed along diff, so it covers exactly diff in T. Example: diff 4, T
            // 2, speed 1 gives a start of 3 and a = −1; distance 3·2 − ½·1·4 = 4.
            _splitCurV = vt;
			// get: a = (vt - v(t)) / duration
			_splitA = (_splitVt - vt) / _splitRemainingTime;
			// Spin velocity ramps from zero up to the end velocity over the same duration.
			// UpdateSplitMove uses it when splitRotType is 1.
			_splitRotA = _splitVt / _splitRemainingTime;
			_splitRotCurV = Vector3.zero;
			#endregion

            // Facing follows the supplied start-to-target vector, not the offset from the current
            // position.
            Vector3 realSmoothDistance = ProtoUtils.ToVec3(tx - x, tz - z);
            SetDir(realSmoothDistance.normalized);
		}

		public void Stop()
		{
			// ManualUpdate stays halted until Reset clears this on the next OnEnable.
			_bStoped = true;
		}

		private bool _bStoped = false;

		public void ManualUpdate(float deltaTime)
		{
			if (_bStoped)
			{
				return;
			}
			UpdateMove(deltaTime);
			UpdateArrowTarget(deltaTime);
			UpdateRotateTarget(deltaTime);
		}

		private void OnEnable()
		{
            _transform = this.transform;
            // Clearing all motion here means the next SetTargetPos snaps the position again.
            Reset();
		}

		private void OnDisable()
		{
            
		}

		protected void Update()
		{
			float dt = SmoothDTMgr.instance.smoothDeltaTime;

			ManualUpdate(dt);
		}

		private void Reset()
		{
			_bInitPos = false;
			_dir = Vector3.zero;
			_rotMotionAxis = Vector3.zero;
			_rotMoveCoef = 0.0f;
			_bStoped = false;

			_targetPos = Vector3.zero;
			_normalVelocity = Vector3.zero;

			_splitRemainingTime = 0.0f;
			_splitCurV = Vector3.zero;
			_splitVt = Vector3.zero;
			_splitA = Vector3.zero;
			_splitRotA = Vector3.zero;
			_splitRotCurV = Vector3.zero;
		}

		private void UpdateMove(float deltaTime)
		{
			// An active split move takes over the whole frame; UpdateSplitMove forwards any
			// leftover time.
			if (_splitRemainingTime > 0)
			{
				UpdateSplitMove(deltaTime);
				return;
			}

			Vector3 curPos = _transform.position;
			_targetPos.y = curPos.y;
			_targetPos = _targetPos + (_normalVelocity * deltaTime);
            // Keeps the advancing target inside the allowed area of _rangeObj before the offset is
            // measured.
            MapUtils.Instance.ClampRangeObjPos(_rangeObj, ref _targetPos);

			Vector3 motionVector = _targetPos - curPos;
			SetRotAxisAndDirTarget(motionVector.normalized);
            float velocityMagnitude = motionVector.magnitude;

            float moveCoef = 0.0f;
            float rotCoef = 0.0f;
            CalMoveAndRotCoef(velocityMagnitude, out moveCoef, out rotCoef);
            // The Lerp fraction is moveCoef * deltaTime; for example 10 * 0.02 closes 20% of the
            // gap, and Vector3.Lerp caps the fraction at 1. A coefficient of 0 (no band matched)
            // snaps straight to the target.
            if (moveCoef > 0)
            {
                _transform.position = Vector3.Lerp(curPos, _targetPos, moveCoef * deltaTime);
            }
            else
            {
                _transform.position = _targetPos;
            }

            _rotMoveCoef = rotCoef;
		}

		private void UpdateSplitMove(float deltaTime)
		{
			// Clamps the step to the remaining time so the last step ends exactly on the curve.
			// With 0.01 s remaining and deltaTime 0.016, realDelta is 0.01.
			float realDelta = _splitRemainingTime > deltaTime ? deltaTime : _splitRemainingTime;
			Vector3 curPos = _transform.position;
            Vector3 motionVec = _splitCurV * realDelta + 0.5f * _splitA * realDelta * realDelta;
            _targetPos = curPos + motionVec;
            MapUtils.Instance.ClampRangeObjPos(_rangeObj, ref _targetPos);
            _targetPos.y = curPos.y;
            _transform.position = _targetPos;

            // Recomputed after clamping, so rotation reflects the actual displacement.
            motionVec = _targetPos - curPos;

			_splitRemainingTime -= realDelta;
			_splitCurV += _splitA * realDelta;
            SetRotAxisAndDirTarget(motionVec.normalized);
            if (1 == splitRotType)
            {
                _rotMoveCoef = 1.2f * _splitRotCurV.magnitude;
            }
            else
            {
                _rotMoveCoef = 20f * motionVec.magnitude;
            }
            _splitRotCurV += _splitRotA * realDelta;
            if (_splitRemainingTime <= 0.0f)
            {
                _splitRemainingTime = 0.0f;
                // Leftover time feeds normal movement: in the example above, UpdateMove(0.006).
                float nextDeltaTime = deltaTime - realDelta;
                if (nextDeltaTime > 0.0f)
                {
                    UpdateMove(nextDeltaTime);
                }
            }
		}

        private void UpdateArrowTarget(float deltaTime)
        {
            if (null == arrowTarget)
            {
                return;
            }
            if (_arrowTargetDir.sqrMagnitude >= 0.001f)
            {
                Quaternion targetArrowRotate = Quaternion.FromToRotation(Vector3.forward, _arrowTargetDir);
                // Quaternion.Lerp caps its fraction at 1. With the default speed of 90, any
                // deltaTime above about 0.011 makes the arrow snap in one frame.
                arrowTarget.localRotation = Quaternion.Lerp(arrowTarget.localRotation, targetArrowRotate, arrowSpeed * deltaTime);
                if (Quaternion.Angle(arrowTarget.localRotation, targetArrowRotate) < 0.01f)
                {
                    // Clearing the target stops further lerping once the arrow is aligned.
                    _arrowTargetDir = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Picks the first band whose threshold is at least the squared distance. Example: bands
        /// [0.25, 5, 2, …] and distance 0.4 give 0.16 ≤ 0.25, so moveCoef is 5 and rotCoef is 0.4·2
        /// = 0.8. Distances beyond every band return zeros.
        /// </summary>
        private void CalMoveAndRotCoef(float velocityMagnitude, out float moveCoef, out float rotCoef)
        {
            float velocitySqr = velocityMagnitude * velocityMagnitude;
            for (int idx = 0; idx < _moveCoefList.Count; idx += 3)
            {
                float inequalityFactor = _moveCoefList[idx];

                if (velocitySqr <= inequalityFactor)
                {
                    float moveFactor = _moveCoefList[++idx];
                    float rotFactor = _moveCoefList[++idx];
                    moveCoef = moveFactor;
                    rotCoef = velocityMagnitude * rotFactor;
                    return;
                }
            }

            moveCoef = 0.0f;
            rotCoef = 0.0f;
        }

        private void UpdateRotateTarget(float deltaTime)
        {
            if (null == rotateTarget)
            {
                return;
            }
            if (_rotMotionAxis.sqrMagnitude >= 0.001f)
            {
                // Degrees turned this frame, for example 72 · 1 · 0.8 · 0.02 ≈ 1.15.
                rotateTarget.transform.Rotate(_rotMotionAxis, rotMoveRatio * rotSettingCoef * _rotMoveCoef * deltaTime, Space.World);
            }
        }

		private Vector3 _dir = Vector3.zero;
		private Vector3 _rotMotionAxis = Vector3.zero;
		private void SetDir(Vector3 dir)
		{
			// Skips recomputing when the direction has not changed.
			if (dir == _dir)
			{
				return;
			}
			_dir = dir;
			SetRotAxisAndDirTarget(dir);
		}

		private void SetRotAxisAndDirTarget(Vector3 dir)
		{
			// The roll axis is horizontal and perpendicular to motion: dir (0,0,1) gives (1,0,0)
			// before TransformDirection. A zero dir gives a zero axis, which makes
			// UpdateRotateTarget skip spinning.
			_rotMotionAxis = gameObject.transform.TransformDirection(Vector3.Cross(dir, Vector3.down)).normalized;
			if (null != dirTarget && Vector3.zero != dir)
			{
				dirTarget.transform.forward = dir;
			}
		}

		public bool acceptData = true;
		public int dtType = 2;
		private static float SignedAngle(Vector3 from, Vector3 to, Vector3 n)
		{
			float angle = Vector3.Angle(from, to);
			Vector3 cross = Vector3.Cross(from, to);
			float sign = Mathf.Sign(Vector3.Dot(n, cross));
			float result = sign * angle;
			return result;
		}
	}

}
