/*
 * Drives a role's movement and action gating on top of _rr. It walks waypoint paths from A* seeks,
 * straight lines or Lua tables, steers by joystick direction, plays scripted displacements for
 * skills and knockback, and holds timed locks on acting and moving. Update is the per-frame entry
 * point: it counts down locks, then does joystick or path stepping, then the displacement curve,
 * then snaps the result onto the ground layer. A path move ends in OnReachPathEnd, which fires the
 * stored end callback once, while StopMove, JoyMove and a new move drop it instead. Seek answers
 * come back through OnPathSeeked and are matched against a request counter so stale ones are
 * ignored.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using Zero.ZeroEngine;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;
using Zero.Game.Consts;

namespace Zero.Game.Role
{
    public class LogicCtrl
    {
        /// <summary>
        /// Invoked with the endCallParam of the move that reached its end; StopMove and JoyMove
        /// discard it, so it is not called for them.
        /// </summary>
        public delegate void EndWayCallBack(object param = null);
        /// <summary>
        /// Receives the full waypoint array once an A* seek started by SeekPath or GoToPosition
        /// comes back.
        /// </summary>
        public delegate void StartPathCallBack(Vector3[] path = null);

        private RoleRender _rr;

        /// <summary>
        /// One lock entry: the seconds left and the key it was taken under. Keys are matched with
        /// Equals, so two equal strings count as the same lock.
        /// </summary>
        private class LockTime
        {
            public float _time;
            public object _locker;
            public LockTime(float time, object locker)
            {
                _time = time;
                _locker = locker;
            }
        }

        /// <summary>
        /// A set of timed locks keyed by object; the owner counts as locked while any entry
        /// remains. Entries run down in Update and vanish when their time runs out or on UnLock.
        /// Keys whose ToString contains "skill" are also counted in _useSkill to answer UseSkill.
        /// </summary>
        private class Locker
        {
            private List<LockTime> _lockers;
            /// <summary>
            /// Expired entries are gathered here during the countdown loop and removed afterwards,
            /// so _lockers is not changed while the loop runs over it.
            /// </summary>
            private List<LockTime> _removeList;


            private int _useSkill = 0;

            public Locker()
            {
                _lockers = new List<LockTime>();
                _removeList = new List<LockTime>();

                _useSkill = 0;
            }

            public bool UseSkill
            {
                get
                {
                    return _useSkill > 0;
                }
            }

            /// <summary>
            /// Example: an entry with 0.3 s left and deltatime 0.1 drops to 0.2. With 0.1 left and
            /// deltatime 0.1 it is removed, because only times strictly above deltatime are kept.
            /// </summary>
            public void Update(float deltatime)
            {
                for (int i = 0; i < _lockers.Count; ++i)
                {
                    if (_lockers[i]._time > deltatime)
                        _lockers[i]._time -= deltatime;
                    else
                    {
                        _removeList.Add(_lockers[i]);
                        if (_lockers[i]._locker.ToString().Contains("skill"))
                        {
                            _useSkill--;
                        }
                    }

                }

                for (int i = 0; i < _removeList.Count; ++i)
                    _lockers.Remove(_removeList[i]);
                _removeList.Clear();
            }

            /// <summary>
            /// Non-positive times return before any lookup, so Lock(0, key) neither clears nor
            /// refreshes a lock. A key already present has its time replaced, not added to: 2 s
            /// left followed by Lock(0.5) leaves 0.5 s, and the skill count is not raised twice.
            /// </summary>
            public void Lock(float time, object locker)
            {
                if (time <= 0)
                    return;

                for (int i = 0; i < _lockers.Count; ++i)
                {
                    if ((_lockers[i]._locker).Equals(locker))
                    {
                        _lockers[i]._time = time;
                        return;
                    }
                }
                _lockers.Add(new LockTime(time, locker));

                if (locker.ToString().Contains("skill"))
                {
                    _useSkill++;
                }
            }

            /// <summary>
            /// Returns false when no entry has an equal key. Removing only the first match is
            /// enough because Lock never adds a second entry for an equal key.
            /// </summary>
            public bool UnLock(object locker)
            {
                for (int i = 0; i < _lockers.Count; ++i)
                {
                    if ((_lockers[i]._locker).Equals(locker))
                    {
                        _lockers.RemoveAt(i);
                        if (locker.ToString().Contains("skill"))
                        {
                            _useSkill--;
                        }
                        return true;
                    }
                }

                return false;
            }

            public void Free()
            {
                _lockers.Clear();
                _useSkill = 0;
            }

            /// <summary>
            /// True when no lock of any kind is held.
            /// </summary>
            public bool IsnLock
            {
                get { return _lockers.Count == 0; }
            }

            /// <summary>
            /// Longest remaining time among all entries, or 0 when there are none. Entries of 0.4
            /// and 1.2 s give 1.2.
            /// </summary>
            public float LockTime
            {
                get
                {
                    float max_time = 0;
                    for (int i = 0; i < _lockers.Count; ++i)
                    {
                        if (_lockers[i]._time > max_time)
                            max_time = _lockers[i]._time;
                    }

                    return max_time;
                }
            }
        }


      
        private float _speed;

        /// <summary>
        /// Reference speed for the run animation: the animator speed is _speed divided by this
        /// value.
        /// </summary>
        private float _baseSpeed = 0.1f;
        private Vector3 _dest;
        private Vector3 _seekDest = Vector3.zero;
        /// <summary>
        /// Horizontal distance at which a radius move counts as arrived; 0 means walking on to the
        /// last waypoint.
        /// </summary>
        private float _radius;
        protected EndWayCallBack _endCallback;
        protected object _endCallParam;
        //技能位移时调用伤害计算
        private System.Action _moveDamageExecEnd = null;
        protected StartPathCallBack _startPathCallback;

        /// <summary>
        /// The seeker and the smoothing modifier are taken from _rr.gameObject in the constructor,
        /// or added to it when missing.
        /// </summary>
        private Seeker _seeker;
        private SimpleSmoothModifier _ssm;

        /// <summary>
        /// Set by SetDesRotation with lockOneFrame and cleared at each MoveUpdate, so it blocks
        /// further turn requests until the next update.
        /// </summary>
        private bool _lockDir;
        private Quaternion _originRotation;
        private Quaternion _targetRotation;
        /// <summary>
        /// -1 means no turn is in progress; otherwise it is the 0..1 progress of the lerp from
        /// _originRotation to _targetRotation.
        /// </summary>
        private float _rotationRate = -1;
        /// <summary>
        /// Turn progress per second, so at 6 a turn finishes in about 1/6 s. SetDesRotation
        /// overwrites it with its speed argument.
        /// </summary>
        private float rotationSpeed = 6f;
        public bool sendWalkToServer = true;

        /// <summary>
        /// moving is set by path moves and joying by a non-zero joyDir; walking reports either.
        /// </summary>
        private bool moving;
        private bool joying;
        /// <summary>
        /// Time.time at which the current walk's path was first set. EndMove resets it to 0 so the
        /// next SetPath stamps a new start.
        /// </summary>
        public float walkingTime = 0;

        /// <summary>
        /// When true, the role turns toward each new waypoint and along the joystick direction.
        /// </summary>
        public bool _turnPath = true;
        private Vector3[] _path;
        /// <summary>
        /// Index of the waypoint currently being walked toward in _path.
        /// </summary>
        protected int _currentWaypoint;
        /// <summary>
        /// Counter tagging each seek request; OnPathSeeked accepts a result only when it carries
        /// the latest value.
        /// </summary>
        private int _index;
        /// <summary>
        /// True while a seek answer is awaited. It is cleared when the answer is applied or the
        /// move ends, so a late answer for an ended move is ignored.
        /// </summary>
        private bool _indexPath = true;

        /// <summary>
        /// Horizontal unit direction of the last path step.
        /// </summary>
        public Vector3 moveDir = Vector3.forward;
        //实时的朝向
        protected Vector3 _actMoveDir = Vector3.zero;

        /// <summary>
        /// Start point of the current scripted displacement; all progress is measured from here.
        /// </summary>
        protected Vector3 _actMovePosOri;
        protected Vector3 _actMovePosDest;
        //位移距离
        protected float _actMoveDistance;
        //上次移动的终点
        private Vector3 _lastDestPos = Vector3.zero;
        //移动总时间
        protected float _actMoveTime;
        //剩余时间
        protected float _actMoveTimer;
        /// <summary>
        /// Exponent of the displacement easing curve: 1 is linear, while values above 1 start slow
        /// and end fast.
        /// </summary>
        protected float _actPow;
        //强制移动时间
        private float _forceTime;

        public float TurnSpeed = 10f;

        /// <summary>
        /// Two separate lock sets: _actLock gates isActable and _moveLock gates isMovable.
        /// SetHitRecover and SetCtrlLock fill both, DoActmove only the move set.
        /// </summary>
        private LogicCtrl.Locker _actLock = new Locker();
        private LogicCtrl.Locker _moveLock = new Locker();

        /// <summary>
        /// When true, Update puts the role on the ground layer each frame, raised by FlyHeight
        /// while Fly is set.
        /// </summary>
        public bool Ground = true;
        private bool _fly = false;
        public float FlyHeight = 10f;

        private Vector3 _joyDir = Vector3.zero;


        /// <summary>
        /// While moving, a new target closer than this to the current destination is ignored; the
        /// check is done on squares, against 0.25.
        /// </summary>
        private static float ignoreOffsetLen = 0.5f;
        private static float sqrIgnoreOffsetLen = ignoreOffsetLen * ignoreOffsetLen;

        /// <summary>
        /// The base speed is set before the current speed so the animator ratio is speed/base; with
        /// the default 3.5 both are 3.5 and the animation plays at 1. The UpdateMoveSpeed call
        /// inside SetBaseMoveSpeed runs while _speed is still 0.
        /// </summary>
        public LogicCtrl(RoleRender rr, float speed = 3.50f)
        {
            _rr = rr;

            _seeker = _rr.gameObject.GetComponent<Seeker>();
            if (_seeker == null)
            {
                _seeker = _rr.gameObject.AddComponent<Seeker>();
            }

            _ssm = _rr.gameObject.GetComponent<SimpleSmoothModifier>();
            if (_ssm == null)
            {
                _ssm = _rr.gameObject.AddComponent<SimpleSmoothModifier>();
            }


            SetBaseMoveSpeed(speed);

            UpdateMoveSpeed(speed, true);
        }

        public float Speed => _speed;

        public float BaseSpeed => _baseSpeed;

        public void SetMoveDamageExecEnd(System.Action act)
        {
            _moveDamageExecEnd = act;
        }

        public bool walking
        {
            get
            {
                return moving || joying;
            }
        }

        public bool Fly
        {
            set { _fly = value; }
            get { return _fly; }
        }

        /// <summary>
        /// Setting joyDir during a forced move does nothing. Only changes between zero and non-zero
        /// switch the animation and the joying flag; a change from one non-zero direction to
        /// another just stores it.
        /// </summary>
        public Vector3 joyDir
        {
            set
            {
                if (_forceTime > 0)
                {
                    return;
                }

                if (_joyDir == value)
                    return;

                if (_joyDir == Vector3.zero)
                {
                    _rr.setMoveAnimation(MOVE_TYPE.RUN, 0.1f);
                    joying = true;
                }
                else if (value == Vector3.zero)
                {
                    _rr.setMoveAnimation(MOVE_TYPE.STAND, 0.1f);
                    joying = false;
                }
                _joyDir = value;
            }
            get
            {
                return _joyDir;
            }
        }

        /// <summary>
        /// Re-applies the current speed so the animator ratio picks up the new base at once.
        /// </summary>
        public void SetBaseMoveSpeed(float speed)
        {
            _baseSpeed = speed;
            UpdateMoveSpeed(_speed, true);
        }

        /// <summary>
        /// Negative speeds clamp to 0. Example: speed 7 with base 3.5 plays the move animation at
        /// 2x, and updateAnim false changes only the movement rate.
        /// </summary>
        public void UpdateMoveSpeed(float speed, bool updateAnim)
        {
            _speed = speed > 0 ? speed : 0;
            if (updateAnim)
            {
                _rr.SetMoveSpeed(_speed / _baseSpeed);
            }
        }

        /// <summary>
        /// Does nothing for a dead role. inter stops the current move and drops its end callback.
        /// HRTime above 0 takes the "HitBack" lock on both lock sets for that long, and that key
        /// does not count as a skill lock.
        /// </summary>
        public void HitAct(bool anim, float HRTime, bool inter)
        {
            if (_rr.isDead)
            {
                return;
            }
            if (inter)
            {
                StopMove();
            }
            if (anim && _rr.CanPlayHit)
            {
                _rr.playAnimDirect(RoleAnimState.hit, 0, -1);
            }
            if (HRTime > 0)
            {
                SetHitRecover(HRTime, "HitBack", false, true);
            }
         }


        /// <summary>
        /// Straight move with no seek: the path is the current position followed by des, and
        /// walking starts at index 1 so the start point is skipped.
        /// </summary>
        public void DirectPath(Vector3 des, EndWayCallBack callback)
        {
            Vector3[] path = new Vector3[2];
            path[0] = _rr.gameObject.transform.position;
            path[1] = des;
            SetPathDirect(path, 1, callback);
        }

        /// <summary>
        /// 使用寻路
        /// </summary>
        public void SeekPath(Vector3 des, EndWayCallBack callback, StartPathCallBack startPathCallBack=null)
        {
            // Each request bumps _index, so an earlier request that answers later carries an older
            // index and is discarded in OnPathSeeked.
            _index++;
            _indexPath = true;
            _endCallback = callback;
            _seekDest = des;
            _startPathCallback = startPathCallBack;

            AStarPathManager.Instance.StarPath(_seeker, _rr.gameObject.transform.position, _seekDest, OnPathSeeked, _index);
        }

        /// <summary>
        /// Applies a seek answer only when it belongs to the newest request and the move has not
        /// ended since. The start callback gets the same array that is being walked.
        /// </summary>
        private void OnPathSeeked(List<Vector3> p, int index)
        {
            //路径寻找完毕
            if (index == _index && _indexPath)
            {
                _indexPath = false;
                XLogger.Assert(p != null);
                Vector3[] path = p.ToArray();

                SetPath(path, 0);
                if (_startPathCallback != null)
                {
                    _startPathCallback(path);
                }
            }
        }

        /// <summary>
        /// Common entry for forced and radius moves. A dead role is ignored. While already moving,
        /// a new target within 0.5 of the current one is ignored (0.3 away gives 0.09 &lt; 0.25),
        /// which keeps the current path and callback.
        /// </summary>
        private void GoToPosition(Vector3 dest, float radius, EndWayCallBack callback, object endCallParam = null, StartPathCallBack startPathCallBack=null)
        {
            if (_rr.isDead)
            {
                return;
            }
            if ((dest - _dest).sqrMagnitude < sqrIgnoreOffsetLen && moving)
            {
                return;
            }

            _rr.setMoveAnimation(MOVE_TYPE.RUN, 0.1f);

            moving = true;
            _radius = radius;
            _dest = dest;
            _endCallback = callback;
            _endCallParam = endCallParam;
            _startPathCallback = startPathCallBack;



            // A two-point straight path gives NextMoveStep something to walk until the seek answer
            // replaces it through SetPath.
            _path = new Vector3[2];
            _path[0] = _rr.Pos;
            _path[1] = dest;

            // Grounded roles use A* seeking; flying roles go in a straight line.
            if (!Fly)
            {
                SeekPath(dest, callback, startPathCallBack);
            }
            else
            {
                DirectPath(dest, callback);
            }


        }

        /// <summary>
        /// 强制移动
        /// </summary>
        public void GoToPosition(Vector3 dest, EndWayCallBack callback, object endCallParam = null, float forceTime = 0, StartPathCallBack startPathCallBack=null)
        {
            // forceTime is stored even when the inner call returns early. While it runs down,
            // MoveUpdate skips joystick input and the joyDir setter ignores changes.
            _forceTime = forceTime;
            GoToPosition(dest, 0, callback, endCallParam, startPathCallBack);
        }

        /// <summary>
        /// The move ends once the horizontal distance to dest is within radius, which NextMoveStep
        /// checks on each step, rather than at the last waypoint.
        /// </summary>
        public void RadiusToPosition(Vector3 dest, float radius, EndWayCallBack callback, object endCallParam = null, StartPathCallBack startPathCallBack=null)
        {
            GoToPosition(dest, radius, callback, endCallParam, startPathCallBack);
        }

        /// <summary>
        /// 走位focus
        /// </summary>
        /// <param name="dest"></param>
        public void GoToMorePosition(LuaInterface.LuaTable dest)
        {
            // Walks a waypoint list taken from a Lua table, starting at its first point, with no
            // end callback. NextMoveStep sets the run animation on the first step.
            moving = true;
            _endCallback = null;
            _endCallParam = null;

            Vector3[] path = dest.ToArray<Vector3>();

            SetPath(path, 0);
        }


        /// <summary>
        /// An empty array is ignored and leaves the current move and callback untouched.
        /// </summary>
        public void SetPathDirect(Vector3[] path, int wayPointIndex, EndWayCallBack callback)
        {
            if (path != null && path.Length == 0)
            {
                return;
            }

            _endCallback = callback;
            SetPath(path, wayPointIndex);
        }

        /// <summary>
        /// Puts the role into the idle move state but leaves the callback fields alone, so
        /// OnReachPathEnd can still read them afterwards. It is skipped entirely after dispose, and
        /// the stand animation is skipped for a dead role. animImm blends in over 0 s instead of
        /// 0.2 s.
        /// </summary>
        private void EndMove(bool animImm=false)
        {
            if (_rr.isDispose)
            {
                return;
            }

            _turnPath = true;
            _dest = _rr.Pos;
            _path = null;
            _indexPath = false;
            _currentWaypoint = 0;
            this.moving = false;
            this.joying = false;
            this.walkingTime = 0;
            _rotationRate = -1;
            _joyDir = Vector3.zero;
            if (!_rr.isDead)
            {
                _rr.setMoveAnimation(MOVE_TYPE.STAND, (animImm ? 0 : 0.2f));
            }
        }

        //停止 并清除callback
        public void StopMove(bool animImm=false)
        {
            if (_rr.isDispose)
            {
                return;
            }

            // Only the idle state is set here; on this path the stored callback is never invoked.
            EndMove(animImm);
            _endCallback = null;
            _endCallParam = null;
        }

        /// <summary>
        /// Casts down from height 99999 against the ground layer only; with no hit, the point is
        /// put at height 0.
        /// </summary>
        private Vector3 GroundPos(Vector3 pos)
        {
            RaycastHit hit;
            if (Physics.Raycast(new Vector3(pos.x, 99999, pos.z), Vector3.down, out hit, float.MaxValue, 1 << LayerMask.NameToLayer(LayerType.LAYER_GROUND1)))
            {
                return hit.point;
            }
            return new Vector3(pos.x, 0, pos.z);
        }



        /// <summary>
        /// Advances along _path by up to _speed * deltaTime, measuring distances on the horizontal
        /// plane.
        /// </summary>
        private void NextMoveStep(float deltaTime)
        {
            
            if (deltaTime <= 0)
            {
                return;
            }

            _rr.setMoveAnimation(MOVE_TYPE.RUN, 0.1f);

            // Radius arrival compares positions with y removed. With radius 2 and a horizontal gap
            // of 1.5, the move ends here.
            if (_radius > 0 && Vector3.Distance(_rr.Pos + Vector3.down * _rr.Pos.y, _dest + Vector3.down * _dest.y) <= _radius)
            {
                _path = null;
                _currentWaypoint=0;
                OnReachPathEnd();
                return;
            }

            bool nextWayPoint=false;
            Vector3 distance = _path[_currentWaypoint] - _rr.Pos;
            Vector3 step = Vector3.zero;

            distance.y = 0;
            if(distance==Vector3.zero)
            {
                nextWayPoint=true;
            }
            else
            {
                step = distance.normalized * _speed * deltaTime;

                //设置移动朝向
                moveDir = distance.normalized;
                Vector3 stepDistance = distance;
                stepDistance.y = 0;
                // A waypoint closer than 0.1 horizontally counts as reached without moving.
                if (moveDir == Vector3.zero || stepDistance.magnitude < 0.1f)
                {
                    nextWayPoint = true;
                }
                else if (step.sqrMagnitude >= distance.sqrMagnitude)
                {
                    // The step would overshoot, so the role is placed exactly on the waypoint,
                    // height included.
                    _rr.Pos = _path[_currentWaypoint];
                    nextWayPoint = true;
                }
            }

            if (!nextWayPoint)
            {
                _rr.gameObject.transform.Translate(step, Space.World);

                return;
            }
            else
            {
                // Leftover time is spent on the next waypoint by recursion. Example: speed 4 and
                // deltaTime 0.5 give a 2-unit step; a waypoint 1.5 away is reached after 0.375 s,
                // and the remaining 0.125 s (0.5 units) goes to the next one.
                _currentWaypoint++;
                if (_currentWaypoint < _path.Length)
                {
                    if (_turnPath)
                    {
                        SetDesRotation(_path[_currentWaypoint], false, TurnSpeed);
                    }

                    float timeCost = (distance).magnitude / _speed;
                    deltaTime -= timeCost;
                    NextMoveStep(deltaTime);
                }
                else
                {
                    // Last waypoint reached: the path is cleared and the end handling runs, which
                    // fires the callback.
                    _path = null;
                    _currentWaypoint = 0;
                    OnReachPathEnd();
                }
            }
        }


        /// <summary>
        /// Per-frame motion: advances any turn, counts down a forced move, lets a non-zero joystick
        /// take over when no forced move runs, and otherwise steps the path.
        /// </summary>
        private void MoveUpdate(float elapsedTime)
        {
            // Progress reaching 1 snaps to the target and ends the turn; matching start and target
            // rotations end it at once.
            if (_rotationRate != -1)
            {
                _rotationRate += rotationSpeed* Time.deltaTime; //elapsedTime 125倍速了就是8  0.016=0.0008 不够
                if (_rotationRate >= 1)
                {
                    _rr.gameObject.transform.rotation = _targetRotation;
                    _rotationRate = -1;
                }
                else if (_originRotation != _targetRotation)
                {
                    _rr.gameObject.transform.rotation = Quaternion.Lerp(_originRotation, _targetRotation, _rotationRate);
                }
                else
                {
                    _rotationRate = -1;
                }
            }

            if(_forceTime>0)
            {
                _forceTime -= elapsedTime;
            }

            // Clears the one-frame turn lock taken by SetDesRotation.
            _lockDir = false;

            if (_forceTime <= 0)
            {
                if (JoyMove(elapsedTime))
                {
                    return;
                }
            }


            // With no path, any forced-move time left is dropped.
            if (_path == null)
            {
                _forceTime = 0;
                return;
            }

            // An index past the end stops the move without calling the end callback.
            if (_path.Length <= _currentWaypoint)
            {
                StopMove();
                return;
            }

            NextMoveStep(elapsedTime);

            return;
        }

        /// <summary>
        /// Returns true when the joystick moved the role this frame, which makes MoveUpdate skip
        /// path stepping. Joystick movement clears the path, the destination and the end callback,
        /// so a pending path move is abandoned without notice.
        /// </summary>
        private bool JoyMove(float elapsedTime)
        {
            if (joyDir == Vector3.zero)
            {
                return false;
            }
            Vector3 distance = this.joyDir * _speed * elapsedTime;

            if (_turnPath)
            {
                SetDesRotation(joyDir, false, TurnSpeed, true);
            }

            // Grounded roles move through _rr.CC.Move; flying roles are translated directly.
            if (!Fly)
            {
                _rr.CC.Move(distance);
            }
            else
            {
                _rr.gameObject.transform.Translate(distance, Space.World);
            }


            _rr.setMoveAnimation(MOVE_TYPE.RUN, 0.1f);

            _path = null;
            _dest = Vector3.zero;
            _endCallback = null;
            _endCallParam = null;
            return true;
        }

        /// <summary>
        /// Starts a turn toward target, height ignored: a point when Dir is false, a direction when
        /// Dir is true. speed 0 cancels any turn, -1 turns at once, and other values set the
        /// progress per second. A zero horizontal delta keeps the previous target rotation, and
        /// every call is ignored while a one-frame lock is held.
        /// </summary>
        public void SetDesRotation(Vector3 target, bool lockOneFrame, float speed, bool Dir = false)
        {
            if (_lockDir)
            {
                return;
            }

            if (speed == 0)
            {
                _rotationRate = -1;
                return;
            }

            _lockDir = lockOneFrame;
            _originRotation = _rr.gameObject.transform.rotation;

            Vector3 deltaRotation;
            if (Dir)
            {
                deltaRotation = target;
            }
            else
            {
                deltaRotation = target - _rr.Pos;
            }

            deltaRotation.y = 0;
            if (deltaRotation != Vector3.zero)
            {
                _targetRotation = Quaternion.LookRotation(deltaRotation, Vector3.up);
                _rotationRate = 0;
            }

            if (speed == -1)
            {
                _rr.gameObject.transform.rotation = _targetRotation;
                _rotationRate = -1;
            }

            rotationSpeed = speed;
        }

        /// <summary>
        /// EndMove runs before the callback so that a callback which starts a new move is not wiped
        /// out; the callback fields are cleared before the call, so a callback set from inside
        /// stays for the new move.
        /// </summary>
        private void OnReachPathEnd()
        {
            EndMove();
            EndWayCallBack endCallback = _endCallback;
            object endCallParam = _endCallParam;
            _endCallback = null;
            _endCallParam = null;
            if (endCallback != null)
            {
                endCallback(endCallParam);
            }
        }

        /// <summary>
        /// walkingTime is stamped only when it is 0, so replacing the path mid-walk keeps the first
        /// start time. A start index beyond the array skips the turn.
        /// </summary>
        public void SetPath(Vector3[] path, int wayPointIndex)
        {
            if (walkingTime == 0)
            {
                walkingTime = Time.time;
            }
            _path = path;
            _currentWaypoint = wayPointIndex;
            if (_turnPath&&path.Length>wayPointIndex)
            {
                SetDesRotation(path[wayPointIndex], false, TurnSpeed);
            }
        }

        /// <summary>
        /// Because maxDis equals distance, realTime equals time for any non-zero distance; for
        /// example 0.5 * 3 / 3 = 0.5.
        /// </summary>
        public Vector3 ActMove(Vector3 dir, float distance, float time, float actPow, bool immediate)
        {
            float maxDis = distance;
            float realTime = (time * maxDis) / distance;
            return DoActmove(dir, maxDis, realTime, actPow, immediate);
        }

        /// <summary>
        /// Knockback: plays the hit animation when allowed and starts a timed, non-immediate
        /// displacement.
        /// </summary>
        public Vector3 HitBack(Vector3 dir, float distance, float time, float actPow)
        {
            if (_rr.CanPlayHit)
            {
                _rr.playAnimDirect(RoleAnimState.hit, 0, -1);
            }
            return DoActmove(dir, distance, time, actPow, false);
        }


        /// <summary>
        /// immediate teleports at once and runs the damage callback. Otherwise it locks movement
        /// for the duration as "doActmove" and animates over time in ActMoveUpdate.
        /// </summary>
        private Vector3 DoActmove(Vector3 dir, float distance, float time, float actPow, bool immediate)
        {
            // Height is dropped and the direction normalized, so distance is measured
            // horizontally.
            Vector3 actDir = dir;
            actDir.y = 0;
            actDir = actDir.normalized;
            if (immediate)
            {
                Vector3 pos = _rr.gameObject.transform.position + actDir * distance;
                _rr.Pos = pos;
                _actMovePosDest = pos;

                if (_moveDamageExecEnd != null)
                {
                    _moveDamageExecEnd();
                    _moveDamageExecEnd = null;
                }
            }
            else
            {
                // The move lock keyed "doActmove" lasts for the displacement time and lapses by
                // itself in Locker.Update.
                _moveLock.Lock(time, "doActmove");

                _actMovePosOri = _rr.gameObject.transform.position;//移动起始点
                Vector3 fixDest = _actMovePosOri + actDir * distance;
                _actMovePosDest = fixDest;
                Vector3 fixActDir = _actMovePosDest - _actMovePosOri;
                _actMoveDir = fixActDir.normalized;

                _lastDestPos = _actMovePosOri;
                _actMoveDistance = fixActDir.magnitude; //移动的最大距离
                _actMoveTime = time;//总时长
                _actMoveTimer = time;//剩余时间
                _actPow = actPow;
            }

            // In both branches _dest becomes the end point, and the same point is returned to the
            // caller.
            _dest = _actMovePosDest;
            return _actMovePosDest;
        }

        /// <summary>
        /// Ends a displacement where it stands by zeroing its timers, and fires any pending damage
        /// callback now instead of at the end. The "doActmove" move lock is left to expire.
        /// </summary>
        public void ShutDownActMove()
        {
            _actMoveDistance = 0;
            _actMoveTime = 0;
            _actMoveTimer = 0;
            _actPow = 0;

            if (_moveDamageExecEnd != null)
            {
                _moveDamageExecEnd();
                _moveDamageExecEnd = null;
            }
        }


        /// <summary>
        /// Eased displacement: with progress p = 1 - remaining/total, the role sits at origin + dir
        /// * p^actPow * distance, and each frame moves only the difference from the last applied
        /// point. Example: time 0.5, actPow 2 and distance 4 put the role 1 unit out after 0.25 s
        /// (p = 0.5) and 4 units out after 0.5 s.
        /// </summary>
        private void ActMoveUpdate(float elapsedTime)
        {
            if (_actMoveTimer > 0)
            {
                _actMoveTimer -= elapsedTime;
                if (_actMoveTimer <= 0)
                {
                    // Time is up: the role moves the rest of the way to the full distance and the
                    // damage callback runs once.
                    Vector3 fixDest = _actMoveDir * _actMoveDistance + _actMovePosOri;//技能移动的终点
                    if (!Fly)
                    {
                        _rr.CC.Move(fixDest - _lastDestPos);
                    }
                    else
                    {
                        _rr.gameObject.transform.Translate(fixDest - _lastDestPos, Space.World);
                    }

                    _lastDestPos = fixDest;


                    if (_moveDamageExecEnd != null)
                    {
                        _moveDamageExecEnd();
                        _moveDamageExecEnd = null;
                    }
                }
                else if (_actMoveTimer <= _actMoveTime)
                {
                    float percent = 1 - (_actMoveTimer / _actMoveTime);
                    Vector3 fixDest = _actMoveDir * (Mathf.Pow(percent, _actPow)) * _actMoveDistance + _actMovePosOri;//技能移动的本帧终点

                    if (!Fly)
                    {
                        _rr.CC.Move(fixDest - _lastDestPos);
                    }
                    else
                    {
                        _rr.gameObject.transform.Translate(fixDest - _lastDestPos, Space.World);
                    }

                    _lastDestPos = fixDest;
                }
            }
        }

        /// <summary>
        /// Locks both acting and moving under locker, and a repeat call with the same key replaces
        /// the remaining time. resetWalk sets the stand move value when time is non-zero and the
        /// role is alive.
        /// </summary>
        public void SetHitRecover(float time, object locker, bool force = false, bool resetWalk = true)
        {
            _actLock.Lock(time, locker);
            _moveLock.Lock(time, locker);

            if (resetWalk && time != 0&&!_rr.isDead)
            {
                _rr.setMoveValue(MOVE_TYPE.STAND, 0.1f);
            }
        }

        /// <summary>
        /// True while any lock whose key text contains "skill" is held.
        /// </summary>
        public bool ActUseSkill
        {
            get { return _actLock.UseSkill; }
        }

        public bool MoveUseSkill
        {
            get { return _moveLock.UseSkill; }
        }

        /// <summary>
        /// A negative move_time copies act_time. A time of 0 leaves that lock set as it was,
        /// because Locker.Lock ignores non-positive times.
        /// </summary>
        public void SetCtrlLock(object locker, float act_time, float move_time = -1)
        {
            if (move_time < 0)
                move_time = act_time;

            _actLock.Lock(act_time, locker);
            _moveLock.Lock(move_time, locker);
        }

        /// <summary>
        /// True when the key was removed from either lock set.
        /// </summary>
        public bool ClearCtrlLock(object locker)
        {
            bool result = false;

            if (_actLock.UnLock(locker))
                result = true;

            if (_moveLock.UnLock(locker))
                result = true;


            return result;
        }

        /// <summary>
        /// Actions are allowed only for a living role with no act lock.
        /// </summary>
        public bool isActable
        {
            get
            {
                return !_rr.isDead && _actLock.IsnLock;
            }
        }

        public float ActLockTime
        {
            get { return _actLock.LockTime; }
        }

        public void ActFree()
        {
            _actLock.Free();
        }

        public bool isMovable
        {
            get
            {
                return !_rr.isDead && _moveLock.IsnLock;
            }
        }

        public float MoveLockTime
        {
            get { return _moveLock.LockTime; }
        }

        /// <summary>
        /// Also stops a running displacement, without firing its damage callback.
        /// </summary>
        public void MoveFree()
        {
            _moveLock.Free();
            _actMoveTimer = 0;
        }

        private void UpdateLock(float elapsedTime)
        {
            _actLock.Update(elapsedTime);
            _moveLock.Update(elapsedTime);
        }


        /// <summary>
        /// The order matters: locks expire first, then joystick or path movement and the
        /// displacement move the role. Last, the position is projected onto the ground, so the
        /// frame ends on the ground or FlyHeight above it.
        /// </summary>
        public void Update(float elapsedTime)
        {
            UpdateLock(elapsedTime);

            MoveUpdate(elapsedTime);

            ActMoveUpdate(elapsedTime);

            if (Ground)
            {
                _rr.Pos = GroundPos(_rr.Pos);
                if (Fly)
                {
                    _rr.Pos += Vector3.up * FlyHeight;
                }

             }

        }

        

        public void Dispose()
        {
        }
    }
}
