using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using MELRAVO.Game.Map;
using MELRAVO.Game.Utils;

public class BGEditorFollowMove : MonoBehaviour {
    public Transform arrowTarget    = null; // 箭头目标
    public float arrowSpeed         = 90f;  // 箭头旋转速度
    private Vector3 _arrowTargetDir = Vector3.zero; // 箭头指向

    public Transform dirTarget         = null; // 方向目标
    public Transform rotateTarget      = null;  // 滚动目标
    public float rotMoveRatio          = 72f;   // 滚动速率（与移动速度的比例）
    public float rotMoveVarietyRatio   = 0.1f; // 滚动系数，对应于速度（速率=移动速度*滚动系数*滚动速率）
    private float _rotMoveCoef;

    private Vector3 _targetPos  = Vector3.zero;  // 目标位置
    private Vector3 _normalVelocity = Vector3.zero;  // 普通速度，缓动移动
    private float _splitRemainingTime;           // 计划剩余分段时间
    private Vector3 _splitCurV = Vector3.zero;         // 分段计划当前速度
    private Vector3 _splitVt = Vector3.zero;           // 当前速度匀速到分段计划结束点的速度  
    private Vector3 _splitA = Vector3.zero;            // 加速度
    private Vector3 _splitRotA = Vector3.zero;         // 自转角加速度
    private Vector3 _splitRotCurV = Vector3.zero;      // 自转角当前速度
    public int splitRotType  = 1;   // 分段自转类型（1：抛物线，2：直线（半径递加））

    private Transform _transform; // 移动targetPos对应物体的Transform

    private Vector3 _dir = Vector3.zero;                // 移动方向
    private Vector3 _rotMotionAxis = Vector3.zero;      // 自转轨迹的轴

    private bool _bInitPos;                                // 是否已初始化位置，用于需要依赖游戏逻辑物体实际位置的地方，游戏逻辑初始化的时候位置会有变化，我们要等到有变化的时候再初始化移动逻辑中需要依赖游戏逻辑物体实际位置的地方
    private Transform _rangeObj;                         // 活动范围的位置坐标，以此物体的中心点和局部大小计算活动范围

    /// <summary>
    /// Radius is the x scale of collisionLayer, or 0 when no layer is assigned.
    /// </summary>
    public float radius { get { return (null != collisionLayer) ? (collisionLayer.localScale.x) : 0.0f; } }

    private bool _bStoped = false;                      // 是否已停止移动

    public Transform collisionLayer = null;

    private float getMoveDataCD = 1.0f;
    private float getMoveDataCDCount;

    /// <summary>
    /// Both fields are static, so the coefficient table is read from Lua by the first instance to
    /// start and then shared by all instances.
    /// </summary>
    private static bool _bMoveCoefInited = false;
    private static List<float> _moveCoefList = new List<float>();

    public int dtType = 2; //性能统计 1==只用人物 2==全部  3==拆分
    public bool acceptData = true;
    void Start()
    {
        //初始化移速系数
        if (!_bMoveCoefInited)
        {
            _moveCoefList = new List<float>();
            // This needs the Lua side to be running, because the table comes from a Lua function
            // call.
            LuaTable ltMoveCoef = LuaScriptMgr.Instance.CallLuaFunction("FormulaMgr.GetFollowMoveCoef")[0] as LuaTable;//重新读表
            foreach (double record in ltMoveCoef.ToArray<double>())
            {
                // The table stores integers scaled by 10000, so 15000 becomes 1.5. Entries are
                // consumed in groups of three by CalMoveAndRotCoef.
                float moveCoef = (float)record / 10000.0f;
                _moveCoefList.Add(moveCoef);
            }
            _bMoveCoefInited = true;
        }
    }

    // Move to some place in the FOLLOW playing mode
    public void DoMove(Vector3 pos)
    {
        // The velocity equals the whole horizontal offset to pos, so a point 3 units away along x
        // gives a velocity of (3, 0, 0) per second.
        float posX = this.transform.position.x;
        float posZ = this.transform.position.z;

        float targetX = pos.x;
        float targetZ = pos.z;

        Vector3 dirV3 = new Vector3(targetX - posX, 0.0f, targetZ - posZ);
        SetVelocity(dirV3);
    }

    public void SetRangeObj(Transform rangeObj) { _rangeObj = rangeObj; }
    public void SetVelocity(Vector3 velocity)
    {
        // While acceptData is false, new input is ignored and the current velocity keeps being
        // applied.
        if (!acceptData) return;
        velocity.y = 0;

        bool isChanged = (velocity != _normalVelocity);
        // The arrow direction changes only for a nonzero velocity that differs from the old one by
        // more than 0.001 in squared length. A zero velocity leaves the arrow finishing its last
        // turn.
        if(isChanged && velocity.sqrMagnitude > 0.001f)
        {
            if((velocity - _normalVelocity).sqrMagnitude > 0.001f)  // 底层传过来的速度进行了degree平滑的地方
            {
                _arrowTargetDir = velocity;
            }
        }

        _normalVelocity = velocity;

        // A zero velocity normalizes to zero, which clears the roll axis and leaves dirTarget
        // facing its previous way.
        SetDir(velocity.normalized);
    }
    public void SplitMove(int x, int z, int tx, int tz, int duration)
    {
        if (!acceptData) return;
        // Split mode stays active only while this remaining time is positive.
        _splitRemainingTime = duration / 1000.0f;

        Vector3 tpos = ProtoUtils.ToVec3(tx, tz);
        // Keeping the current height makes the planned offset purely horizontal.
        tpos.y = _transform.position.y;

        Vector3 offsetV3 = (tpos - _transform.position);

        _splitVt = _normalVelocity.magnitude * offsetV3.normalized; // 分段速度

        // Velocity changes linearly from curV to Vt, so the average (curV + Vt) / 2 times T must
        // equal the offset. Example: offset 10, T = 2 s, current speed 3 gives Vt = 3, curV = 7, a
        // = -2, and the distance covered is 7*2 - 0.5*2*4 = 10.
        Vector3 curV = (2 * offsetV3 / _splitRemainingTime) - _splitVt;
        _splitCurV = curV;
        _splitA = (_splitVt - curV) / _splitRemainingTime;

        // The roll speed ramps from zero up to the final segment velocity over the segment.
        _splitRotA = _splitVt / _splitRemainingTime;
        _splitRotCurV = Vector3.zero;

        // The facing comes from the given start point to the target, not from the current
        // transform.
        Vector3 dirV3 = ProtoUtils.ToVec3(tx - x, tz - z);
        SetDir(dirV3.normalized);
    }

    public void Stop() { _bStoped = true; }

    public void ManualUpdate(float deltaTime)
    {
        // A stopped object stays frozen until Reset, which OnEnable calls.
        if (_bStoped) return;   // 是否已经停止了移动

        UpdateMove(deltaTime);
        UpdateArrowTarget(deltaTime);
        UpdateRotateTarget(deltaTime);

        BGEditorControll.Instance.UpdateCam();
    }

    void OnEnable()
    {
        _transform = this.transform;
        // Reset clears _bInitPos, so the next velocity-mode update seeds its target from wherever
        // the object is then.
        Reset();
    }
    void OnDisable() { }
    //--------------------------------------------------------

    void Update()//模拟server端的移动
    {
        float deltaTime = SmoothDTMgr.instance.smoothDeltaTime;
        ManualUpdate(deltaTime);
    }

    public void Reset()
    {
        _bInitPos = false;
        _dir = Vector3.zero;
        _rotMotionAxis = Vector3.zero;
        _rotMoveCoef = 0.0f;

        _bStoped = false;

        //move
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
        // An active segment takes precedence over velocity movement for the whole frame.
        if (_splitRemainingTime > 0)
        {
            UpdateSplitMove(deltaTime);
            return;
        }

        Vector3 srcPos = _transform.position;

        if (!_bInitPos)
        {
            _targetPos = srcPos;
            _bInitPos = true;
        }

        _targetPos.y = srcPos.y;
        // The target point accumulates velocity, and the transform trails it.
        _targetPos += _normalVelocity * deltaTime;

        // SetRangeObj must have been called before the first update, because the margin is read
        // from the range object's x scale.
        float margin = _rangeObj.localScale.x;//边距（这里取半径）
        Vector3 min = Vector3.zero;//活动范围的最小值（理论上是左下后）
        Vector3 max = Vector3.zero;//活动范围的最大值（理论上是右上前）
        if (BGEditorView.Instance.currMap != null)
        {
            min = BGEditorView.Instance.currMap.transform.FindChild("Range").GetComponent<Collider>().bounds.min;
            max = BGEditorView.Instance.currMap.transform.FindChild("Range").GetComponent<Collider>().bounds.max;
        }
        _targetPos.x = Mathf.Clamp(_targetPos.x, (min.x + margin), (max.x - margin));
        _targetPos.z = Mathf.Clamp(_targetPos.z, (min.z + margin), (max.z - margin));

        Vector3 offsetPosV2 = _targetPos - srcPos;
        SetRotAxisAndDirTarget(offsetPosV2.normalized);

        float velocityMagnitude = offsetPosV2.magnitude;
        float moveCoef;
        float rotCoef;
        // The easing and roll coefficients are chosen by the distance between the target and the
        // current position.
        CalMoveAndRotCoef(velocityMagnitude, out moveCoef, out rotCoef);
        // A positive coefficient closes a fraction of the gap each frame. For example, 5 with dt
        // 0.02 moves 10% of the way. A zero coefficient, for a distance beyond every threshold or
        // an empty table, snaps to the target.
        if (moveCoef > 0.0f)
        {
            _transform.position = Vector3.Lerp(srcPos, _targetPos, (moveCoef * deltaTime));
        }
        else
        {
            _transform.position = _targetPos;
        }
        
        _rotMoveCoef = rotCoef;
    }

    private void UpdateSplitMove(float deltaTime)
    {
        // The step is clipped so it never runs past the end of the segment.
        float t = (_splitRemainingTime > deltaTime) ? (deltaTime) : (_splitRemainingTime);

        Vector3 srcPos = _transform.position;

        // x = v0 * t + 0.5 * a * t ^ 2
        Vector3 posSegment = _splitCurV * t + 0.5f * _splitA * t * t;
        // Split movement applies the computed displacement directly, without easing.
        _targetPos = srcPos + posSegment;

        float margin = _rangeObj.localScale.x;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        if (BGEditorView.Instance.currMap != null)
        {
            min = BGEditorView.Instance.currMap.transform.FindChild("Range").GetComponent<Collider>().bounds.min;
            max = BGEditorView.Instance.currMap.transform.FindChild("Range").GetComponent<Collider>().bounds.max;
        }
        _targetPos.x = Mathf.Clamp(_targetPos.x, (min.x + margin), (max.x - margin));
        _targetPos.z = Mathf.Clamp(_targetPos.z, (min.z + margin), (max.z - margin));
        _targetPos.y = srcPos.y;

        _transform.position = _targetPos;

        Vector3 offsetV3 = _targetPos - srcPos;
        SetRotAxisAndDirTarget(offsetV3.normalized);

        _splitRemainingTime -= t;

        // v = v0 + at
        _splitCurV += _splitA * t;

        // Type 1 derives roll from the ramped roll velocity. Any other type uses 20 times the
        // distance moved this frame.
        if (1 == splitRotType) _rotMoveCoef = 1.2f * _splitRotCurV.magnitude;
        else _rotMoveCoef = 20.0f * offsetV3.magnitude;

        // a
        _splitRotCurV += _splitRotA * t;

        // When the segment ends partway through a frame, the leftover time goes to velocity mode.
        // For example, dt 0.05 with 0.02 remaining steps 0.02 here and then 0.03 in UpdateMove.
        if (_splitRemainingTime <= 0)
        {
            _splitRemainingTime = 0.0f;

            float remainingTime = deltaTime - t;
            if (remainingTime > 0)
                UpdateMove(remainingTime);
        }
    }

    private void UpdateArrowTarget(float deltaTime)
    {
        if (null == arrowTarget) return;
        if (_arrowTargetDir.sqrMagnitude >= 0.001f)
        {
            Quaternion newRot = Quaternion.FromToRotation(Vector3.forward, _arrowTargetDir);
            // The Lerp factor is arrowSpeed * dt, so with the default 90 any frame of at least
            // 1/90 s reaches the target rotation at once. Within 0.01 degrees, the direction is
            // cleared and turning stops.
            arrowTarget.localRotation = Quaternion.Lerp(arrowTarget.localRotation, newRot, (arrowSpeed * deltaTime));
            if (Quaternion.Angle(arrowTarget.localRotation, newRot) < 0.01f)
            {
                _arrowTargetDir = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// The table is read as triples of a squared-distance threshold, a move factor and a roll
    /// ratio, and the first triple whose threshold is at least the squared distance wins. Example:
    /// distance 2 (squared 4) against the triple (9, 5, 0.1) gives moveCoef 5 and rotCoef 0.2.
    /// </summary>
    private void CalMoveAndRotCoef(float velocityMagnitude, out float moveCoef, out float rotCoef)
    {
        float deltaSquaValue = velocityMagnitude * velocityMagnitude;
        for (int i = 0; i < _moveCoefList.Count; i += 3)
        {
            float deltaSqua = _moveCoefList[i];
            if (deltaSquaValue <= deltaSqua)
            {
                float moveAnimationFactor = _moveCoefList[++i];
                float rotMoveVarietyRatio = _moveCoefList[++i];
                moveCoef = moveAnimationFactor;
                rotCoef = velocityMagnitude * rotMoveVarietyRatio;
                return;
            }
        }
        moveCoef = 0.0f;
        rotCoef = 0.0f;
        return;
    }

    private void UpdateRotateTarget(float deltaTime)
    {
        if (null == rotateTarget) return;
        if (_rotMotionAxis.sqrMagnitude >= 0.001f)
        {
            // The rotation is in world space, by rotMoveRatio * _rotMoveCoef * deltaTime degrees
            // per frame.
            rotateTarget.transform.Rotate(_rotMotionAxis, rotMoveRatio * _rotMoveCoef * deltaTime, Space.World);
        }
    }

    private void SetDir(Vector3 dir)
    {
        // An unchanged direction skips recomputing the axis and facing.
        if (dir == _dir)
        {
            return;
        }
        _dir = dir;

        SetRotAxisAndDirTarget(dir);
    }

    private void SetRotAxisAndDirTarget(Vector3 dir)
    {
        // 滚动轨迹设置（注意：滚动是绕着滚动轴方向取负的，导出系数为负）
        _rotMotionAxis = gameObject.transform.TransformDirection(Vector3.Cross(dir, Vector3.down)).normalized;

        // 方向设置
        if (null != dirTarget && Vector3.zero != dir)
        {
            dirTarget.transform.forward = dir;
        }
    }

    /// <summary>
    /// The sign comes from which side of plane normal n the cross product lies on. This extends
    /// Vector3.Angle's 0 to 180 range to a signed angle.
    /// </summary>
    private static float SignedAngle(Vector3 from, Vector3 to, Vector3 n)
    {
        // angle in [0,180]  
        float angle = Vector3.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);

        float sign = Mathf.Sign(Vector3.Dot(n, cross));

        // angle in [-179,180]  
        float signed_angle = sign * angle;
        return signed_angle;
    }
}
