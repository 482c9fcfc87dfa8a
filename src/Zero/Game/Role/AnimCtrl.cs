/*
 * Drives a role's Unity Animator. It loads a RuntimeAnimatorController through ResManager, binds
 * it to a model, and turns RoleAnimState requests into Animator plays plus an integer "trigger"
 * parameter. StartLoad builds a path from RenderData and the controller type, AnimOK keeps the
 * loaded controller and notifies the RoleRender, and InitAnim or SetModel binds a controller to an
 * Animator. Each Update reads back the current Animator state in FixState, resets the trigger once
 * that state is reached, syncs the "battle" bool and eases the "speed" float toward a target. A
 * static table limits which states each ACType may play.
 */
using System.Collections.Generic;
using UnityEngine;
using Zero.ZeroEngine.Base;
namespace Zero.Game.Role
{
    public class AnimCtrl
    {
        /// <summary>
        /// Whitelist of playable states per ACType. Every value is true; only whether a key is
        /// present matters, because CanPlay uses ContainsKey.
        /// </summary>
        static Dictionary<ACType, Dictionary<RoleAnimState, bool>> _nameDic;
        string _layerName;
        RenderData _rd;
        Animator _animator;
        /// <summary>
        /// State detected by FixState from the Animator, not the last one requested. It is none
        /// when no checked state name matches.
        /// </summary>
        public RoleAnimState _state = RoleAnimState.none;
        /// <summary>
        /// Layer 0 snapshot, taken in InitAnim and in every FixState. SetState replays its nameHash
        /// to restart the clip that is currently playing.
        /// </summary>
        AnimatorStateInfo _stateInfo;
        string _animPath;
        /// <summary>
        /// Set only by a successful AnimOK. UnInstal releases the loaded item only while this is
        /// true.
        /// </summary>
        bool _animOk;
        RuntimeAnimatorController _controller;
        ResItem _animItem;
        /// <summary>
        /// True between LoadRes and its callback. Cancel uses it to decide whether a pending
        /// request must be withdrawn.
        /// </summary>
        bool _loading;
        bool _done;
        /// <summary>
        /// Mirrors the Animator's "battle" bool. _tobattle holds the requested value, and the next
        /// FixState copies it here.
        /// </summary>
        bool _battle;
        bool _tobattle;
        RoleRender _rr;
        ACType _acType = ACType.City;

        /// <summary>
        /// Set by SetState and cleared at the end of FixState. It stops the next FixState from
        /// resetting the trigger to -1 before the Animator has acted on it.
        /// </summary>
        bool stateSettle;
        /// <summary>
        /// Built on first access. City allows only citystand, Show adds attack_1 and skill_1,
        /// Battle has the combat set without login states, and Login has only its four states.
        /// Example: CanPlay(City, attack_1) is false, but CanPlay(Show, attack_1) is true.
        /// </summary>
        static Dictionary<ACType, Dictionary<RoleAnimState, bool>> nameDic
        {
            get
            {
                if (_nameDic == null)
                {
                    _nameDic = new Dictionary<ACType, Dictionary<RoleAnimState, bool>>();
                    var ddSimple = new Dictionary<RoleAnimState, bool>();
                    _nameDic.Add(ACType.City, ddSimple);

                    ddSimple.Add(RoleAnimState.citystand, true);
                    ddSimple = new Dictionary<RoleAnimState, bool>();
                    _nameDic.Add(ACType.Show, ddSimple);
                    ddSimple.Add(RoleAnimState.citystand, true);
                    ddSimple.Add(RoleAnimState.attack_1, true);
                    ddSimple.Add(RoleAnimState.skill_1, true);

                    ddSimple = new Dictionary<RoleAnimState, bool>();
                    _nameDic.Add(ACType.Battle, ddSimple);
                    ddSimple.Add(RoleAnimState.stand, true);
                    ddSimple.Add(RoleAnimState.citystand, true);
                    ddSimple.Add(RoleAnimState.attack_1, true);
                    ddSimple.Add(RoleAnimState.attack_2, true);
                    ddSimple.Add(RoleAnimState.attack_3, true);
                    ddSimple.Add(RoleAnimState.attack_4, true);
                    ddSimple.Add(RoleAnimState.skill_1, true);
                    ddSimple.Add(RoleAnimState.skill_2, true);
                    ddSimple.Add(RoleAnimState.skill_2_2, true);
                    ddSimple.Add(RoleAnimState.skill_2_3, true);
                    ddSimple.Add(RoleAnimState.skill_3, true);
                    ddSimple.Add(RoleAnimState.skill_3_2, true);
                    ddSimple.Add(RoleAnimState.skill_3_3, true);

                    ddSimple.Add(RoleAnimState.skill_4, true);
                    ddSimple.Add(RoleAnimState.skill_5, true);
                    ddSimple.Add(RoleAnimState.skill_6, true);
                    ddSimple.Add(RoleAnimState.skill_7, true);
                    ddSimple.Add(RoleAnimState.skill_8, true);
                    ddSimple.Add(RoleAnimState.skill_9, true);
                    ddSimple.Add(RoleAnimState.skill_10, true);
                    ddSimple.Add(RoleAnimState.roll, true);
                    ddSimple.Add(RoleAnimState.hit, true);
                    ddSimple.Add(RoleAnimState.hitground, true);
                    ddSimple.Add(RoleAnimState.coma, true);
                    ddSimple.Add(RoleAnimState.die, true);
                    ddSimple.Add(RoleAnimState.inuse, true);
                    ddSimple.Add(RoleAnimState.victory, true);
                    ddSimple.Add(RoleAnimState.skill_99, true);



                    ddSimple = new Dictionary<RoleAnimState, bool>();
                    _nameDic.Add(ACType.Login, ddSimple);
                    ddSimple.Add(RoleAnimState.login_show, true);
                    ddSimple.Add(RoleAnimState.login_idle, true);
                    ddSimple.Add(RoleAnimState.welcome_move, true);
                    ddSimple.Add(RoleAnimState.welcome_move_front, true);
                }
                return _nameDic;
            }
        }
        public AnimCtrl(RoleRender rr)
        {
            this._rr = rr;
        }
        public bool Done
        {
            get { return _done; }
        }
        public ACType AcType
        {
            get { return _acType; }
            // A different type means a different animation path when _rr.mgr is 1 or 2, so a
            // change reloads. Assigning the current value does nothing.
            set
            {
                if (_acType != value)
                {
                    _acType = value;
                    ReLoad();
                }
            }
        }
        /// <summary>
        /// -1 marks that no blend is pending. Update skips blending while it holds -1, so a target
        /// of exactly -1 is never eased toward.
        /// </summary>
        float _mixValue = -1;
        public float mixValue
        {
            get { return _mixValue; }
        }
        public static bool CanPlay(ACType actype, RoleAnimState rolestate)
        {
            Dictionary<RoleAnimState, bool> dd = null;
            if (nameDic.TryGetValue(actype, out dd))
            {
                if (dd.ContainsKey(rolestate))
                {
                    return true;
                }
            }
            return false;
        }

        float _moveSpeed = 1;
        float _speed = 1;

        /// <summary>
        /// Only stand and the state with value 0 get the move-speed factor. Example: _speed 1.5 and
        /// _moveSpeed 2 give 3.0 for stand but 1.5 for attack_1.
        /// </summary>
        float Speed(RoleAnimState ras)
        {
            if (ras == RoleAnimState.stand || (int)ras == 0)
            {
                return _speed * _moveSpeed;
            }
            return _speed;
        }
        RoleAnimState _lastState = RoleAnimState.none;
        /// <summary>
        /// Static cache keyed by layer name and shared by all instances, so each layer's name table
        /// is built only once.
        /// </summary>
        static Dictionary<string, Dictionary<RoleAnimState, string>> _stateNameDic;
        /// <summary>
        /// Returns the full "layer.state" path that Animator hashing and IsName expect. Some names
        /// drop the enum underscore: with "Base Layer", attack_1 maps to "Base Layer.attack1" and
        /// skill_2_2 to "Base Layer.skill2_2". _layerName must be set first, and a state missing
        /// from the table makes the indexer throw KeyNotFoundException.
        /// </summary>
        string GetNameByRoleAnimState(RoleAnimState ras)
        {
            if (_stateNameDic == null)
            {
                _stateNameDic = new Dictionary<string, Dictionary<RoleAnimState, string>>();
            }
            Dictionary<RoleAnimState, string> dd = null;
            if (_stateNameDic.TryGetValue(_layerName, out dd))
            {
                return dd[ras];
            }
            else
            {
                dd = new Dictionary<RoleAnimState, string>();
                _stateNameDic.Add(_layerName, dd);
                dd.Add(RoleAnimState.none, _layerName + ".none");
                dd.Add(RoleAnimState.citystand, _layerName + ".citystand");
                dd.Add(RoleAnimState.stand, _layerName + ".stand");
                dd.Add(RoleAnimState.login_show, _layerName + ".login_show");
                dd.Add(RoleAnimState.welcome_move, _layerName + ".welcome_move");
                dd.Add(RoleAnimState.login_idle, _layerName + ".login_idle");
                dd.Add(RoleAnimState.welcome_move_front, _layerName + ".welcome_move_front");
                dd.Add(RoleAnimState.attack_1, _layerName + ".attack1");
                dd.Add(RoleAnimState.attack_2, _layerName + ".attack2");
                dd.Add(RoleAnimState.attack_3, _layerName + ".attack3");
                dd.Add(RoleAnimState.attack_4, _layerName + ".attack4");
                dd.Add(RoleAnimState.skill_1, _layerName + ".skill1");
                dd.Add(RoleAnimState.skill_2, _layerName + ".skill2");
                dd.Add(RoleAnimState.skill_2_2, _layerName + ".skill2_2");
                dd.Add(RoleAnimState.skill_2_3, _layerName + ".skill2_3");
                dd.Add(RoleAnimState.skill_3, _layerName + ".skill3");
                dd.Add(RoleAnimState.skill_3_2, _layerName + ".skill3_2");
                dd.Add(RoleAnimState.skill_3_3, _layerName + ".skill3_3");
                dd.Add(RoleAnimState.skill_4, _layerName + ".skill4");
                dd.Add(RoleAnimState.skill_5, _layerName + ".skill5");
                dd.Add(RoleAnimState.skill_6, _layerName + ".skill6");
                dd.Add(RoleAnimState.skill_7, _layerName + ".skill7");
                dd.Add(RoleAnimState.skill_8, _layerName + ".skill8");
                dd.Add(RoleAnimState.skill_9, _layerName + ".skill9");
                dd.Add(RoleAnimState.skill_10, _layerName + ".skill10");
                dd.Add(RoleAnimState.roll, _layerName + ".roll");
                dd.Add(RoleAnimState.hit, _layerName + ".hit");
                dd.Add(RoleAnimState.hitground, _layerName + ".hitground");
                dd.Add(RoleAnimState.coma, _layerName + ".coma");
                dd.Add(RoleAnimState.die, _layerName + ".die");
                dd.Add(RoleAnimState.inuse, _layerName + ".inuse");
                dd.Add(RoleAnimState.victory, _layerName + ".victory");
                dd.Add(RoleAnimState.skill_99, _layerName + ".skill99");
                return dd[ras];
            }
        }

        /// <summary>
        /// Only records the request; the Animator's "battle" bool changes in the next FixState
        /// while AnimReady is true.
        /// </summary>
        public void SetBattle(bool battle)
        {
            _tobattle = battle;
        }
        /// <summary>
        /// Reports standing when no Animator is ready. Otherwise it needs a standing state and a
        /// "speed" float of exactly 0.
        /// </summary>
        public bool isStand()
        {
            if (!AnimReady)
            {
                return true;
            }
            return (_state == RoleAnimState.stand || (int)_state == 0) && _animator.GetFloat("speed") == 0;
        }
        public bool canPlayHit()
        {
            if (!AnimReady)
            {
                return true;
            }
            int trigger = _animator.GetInteger("trigger");
            // Triggers from 10 up to 29, or above 40, block a hit. Example: 25 and 41 block it,
            // while 35, 40 and -1 let the state check decide.
            if (trigger >= 10 && trigger < 30 || trigger > 40)
            {
                return false;
            }
            // Unlike canPlayComa, this also requires the "speed" float to be 0.
            return (_state == RoleAnimState.stand || (int)_state == 0 || _state == RoleAnimState.hit) && _animator.GetFloat("speed") == 0;
        }
        public bool canPlayComa()
        {
            if (!AnimReady)
            {
                return true;
            }
            int trigger = _animator.GetInteger("trigger");
            if (trigger >= 10 && trigger < 30 || trigger > 40)
            {
                return false;
            }
            // Uses the same trigger ranges as canPlayHit but ignores the "speed" float.
            return _state == RoleAnimState.stand || (int)_state == 0 || _state == RoleAnimState.hit;
        }
        /// <summary>
        /// Uses the controller already on the model's Animator instead of a loaded one. Dispose
        /// runs first, so any pending load is cancelled and a loaded item is released. go must
        /// carry an Animator.
        /// </summary>
        public void SetModel(GameObject go)
        {
            Dispose();
            _animator = go.GetComponent<Animator>();
            _controller = _animator.runtimeAnimatorController;
            _layerName = "Base Layer";
            _done = true;
        }
        /// <summary>
        /// Binds the controller stored by AnimOK or SetModel to the model's Animator. It returns
        /// false and logs when the Animator or the controller is missing, so it belongs after
        /// loading has finished.
        /// </summary>
        public bool InitAnim(GameObject go)
        {
            _animator = go.GetComponent<Animator>();
            if (_animator != null)
            {
                _animator.applyRootMotion = false;
                // AlwaysAnimate keeps the Animator updating while off screen, so the state that
                // FixState reads stays current.
                _animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                _layerName = "Base Layer";
                _stateInfo = _animator.GetCurrentAnimatorStateInfo(0);

                _animator.runtimeAnimatorController = _controller;
                if (_animator.runtimeAnimatorController != null)
                {
                    return true;
                }
                else
                {
                    XLogger.Error("InitAnim({0}) : none Animator.RuntimeAnimatorController", go.name);
                }
            }
            else if (_animator == null)
            {
                XLogger.Error("InitAnim({0}) : none Animator", go.name);
            }
            return false;
        }

        public bool HasAnim()
        {
            return _animator != null;
        }
        /// <summary>
        /// Gates every Animator call in this class. An inactive or disabled Animator counts as not
        /// ready.
        /// </summary>
        public bool AnimReady
        {
            get
            { return _animator != null && _animator.runtimeAnimatorController != null && _animator.isActiveAndEnabled; }
        }
        public void ClearAnim()
        {
            _animator = null;
        }

        /// <summary>
        /// Requests a state through the "trigger" parameter, so the controller's own transitions do
        /// the change. Requesting the current state again restarts it from time 0. none falls back
        /// to the idle state of the current type, and a rejected state is only logged. stateSettle
        /// is set even when nothing plays.
        /// </summary>
        public void SetState(RoleAnimState newstate)
        {
            if (AnimReady)
            {
                if (CanPlay(_acType, newstate))
                {
                    if (_state == newstate)
                    {
                        _animator.Play(_stateInfo.nameHash, 0, 0);
                    }
                    _speed = 1;
                    _animator.speed = Speed(newstate);
                    _animator.SetInteger("trigger", (int)newstate);
                }
                else if (newstate == RoleAnimState.none)
                {
                    // Each fallback state is in its own type's whitelist, so the recursion ends
                    // after one step. Example: Battle with _battle false falls back to citystand.
                    switch (_acType)
                    {
                        case ACType.City:
                            SetState(RoleAnimState.citystand);
                            break;
                        case ACType.Battle:
                            if (_battle)
                            {
                                SetState(RoleAnimState.stand);
                            }
                            else
                            {
                                SetState(RoleAnimState.citystand);
                            }
                            break;
                        case ACType.Show:
                            SetState(RoleAnimState.citystand);
                            break;
                        case ACType.Login:
                            SetState(RoleAnimState.login_idle);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    XLogger.Warning("SetState(): 要播放的动作不属于本控制器类型，不予播放。控制器类型：{0}，动作名：{1}", _acType, newstate);
                }
                stateSettle = true;
            }
        }

        /// <summary>
        /// Jumps straight to the state with Animator.Play at normalized time rate (0 is the start,
        /// 0.5 is halfway) and also sets the trigger. A speed of -1 means 1. Unlike SetState it
        /// does not set stateSettle.
        /// </summary>
        public void PlayAnim(RoleAnimState newstate, float rate = 0, float speed = -1)
        {
            if (AnimReady)
            {
                if (CanPlay(_acType, newstate))
                {
                    // GetNameByRoleAnimState needs _layerName, which InitAnim and SetModel set; the
                    // state name must exist in the controller for Play to work.
                    int hashcode = Animator.StringToHash(GetNameByRoleAnimState(newstate));

                    _animator.Play(hashcode, 0, rate);
                    // Example: speed 2 with _moveSpeed 1.5 on stand gives an Animator speed of 3;
                    // on attack_1 it gives 2.
                    if (speed == -1)
                    {
                        _speed = 1;
                        _animator.speed = Speed(newstate);
                    }
                    else
                    {
                        _speed = speed;
                        _animator.speed = Speed(newstate);
                    }
                    _animator.SetInteger("trigger", (int)newstate);
                }
                else if (newstate == RoleAnimState.none)
                {
                    switch (_acType)
                    {
                        case ACType.City:
                            PlayAnim(RoleAnimState.citystand, rate, speed);
                            break;
                        case ACType.Battle:
                            if (_battle)
                            {
                                PlayAnim(RoleAnimState.stand, rate, speed);
                            }
                            else
                            {
                                PlayAnim(RoleAnimState.citystand, rate, speed);
                            }
                            break;
                        case ACType.Show:
                            PlayAnim(RoleAnimState.citystand, rate, speed);
                            break;
                        case ACType.Login:
                            PlayAnim(RoleAnimState.login_idle, rate, speed);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    XLogger.Warning("playAnim(): 要播放的动作不属于本控制器类型，不予播放。控制器类型：{0}，动作名：{1}", _acType, newstate);
                }

            }
        }

        float _currentMixValue;
        float _mixTime;
        float _mixingTimer;
        /// <summary>
        /// Starts a blend of the "speed" float from its present value to value over mixTime, and
        /// Update advances it. A mixTime of 0 or less applies value at once and cancels any pending
        /// blend.
        /// </summary>
        public void SetMixValue(float value, float mixTime)
        {
            if (AnimReady)
            {
                _currentMixValue = _animator.GetFloat("speed");
                if (mixTime <= 0)
                {
                    _animator.SetFloat("speed", value);
                    _currentMixValue = value;
                    _mixValue = -1;
                    return;
                }

                // Both are needed: the timer counts down, and the total time gives the blend
                // fraction.
                _mixTime = _mixingTimer = mixTime;

                _mixValue = value;
            }

        }

        /// <summary>
        /// The owner must call this every frame. FixState runs first so that _state and the trigger
        /// are current before blending.
        /// </summary>
        public void Update(float elapsedTime)
        {
            if (AnimReady)
            {
                FixState();

                if (_mixValue != -1)
                {
                    // Scaled by the Animator's speed, so the blend follows playback rate. At speed
                    // 2, a 1 second blend ends after 0.5 real seconds.
                    _mixingTimer -= elapsedTime * _animator.speed;
                    if (_mixingTimer <= 0)
                    {
                        _animator.SetFloat("speed", _mixValue);
                        _mixValue = -1;
                    }
                    else
                    {
                        // Linear blend. Example: from 0 to 1 with _mixTime 0.5 and _mixingTimer
                        // 0.2 gives 0 + 1 × (1 − 0.4) = 0.6.
                        _animator.SetFloat("speed", _currentMixValue + (_mixValue - _currentMixValue) * (1 - _mixingTimer / _mixTime));
                    }
                }
            }
        }

        #region  激活
        /// <summary>
        /// Works out which state layer 0 is in by testing each known state name against the
        /// snapshot. It then syncs the battle flag, clears a trigger that has been served, and
        /// updates the speed when the state changes.
        /// </summary>
        void FixState()
        {
            _stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            int trigger = _animator.GetInteger("trigger");
            _lastState = _state;
            // Cleared first, so a state not in the list below leaves _state as none.
            _state = RoleAnimState.none;
            CheckRoleAnimState(RoleAnimState.stand);
            CheckRoleAnimState(RoleAnimState.citystand);
            CheckRoleAnimState(RoleAnimState.login_show);
            CheckRoleAnimState(RoleAnimState.welcome_move);
            CheckRoleAnimState(RoleAnimState.login_idle);
            CheckRoleAnimState(RoleAnimState.welcome_move_front);
            CheckRoleAnimState(RoleAnimState.attack_1);
            CheckRoleAnimState(RoleAnimState.attack_2);
            CheckRoleAnimState(RoleAnimState.attack_3);
            CheckRoleAnimState(RoleAnimState.attack_4);
            CheckRoleAnimState(RoleAnimState.skill_1);
            CheckRoleAnimState(RoleAnimState.skill_2);
            CheckRoleAnimState(RoleAnimState.skill_2_2);
            CheckRoleAnimState(RoleAnimState.skill_2_3);
            CheckRoleAnimState(RoleAnimState.skill_3);
            CheckRoleAnimState(RoleAnimState.skill_3_2);
            CheckRoleAnimState(RoleAnimState.skill_3_3);
            CheckRoleAnimState(RoleAnimState.skill_4);
            CheckRoleAnimState(RoleAnimState.skill_5);
            CheckRoleAnimState(RoleAnimState.skill_6);
            CheckRoleAnimState(RoleAnimState.skill_7);
            CheckRoleAnimState(RoleAnimState.skill_8);
            CheckRoleAnimState(RoleAnimState.skill_9);
            CheckRoleAnimState(RoleAnimState.skill_10);
            CheckRoleAnimState(RoleAnimState.roll);
            CheckRoleAnimState(RoleAnimState.hit);
            CheckRoleAnimState(RoleAnimState.hitground);
            CheckRoleAnimState(RoleAnimState.coma);
            CheckRoleAnimState(RoleAnimState.die);
            CheckRoleAnimState(RoleAnimState.inuse);
            CheckRoleAnimState(RoleAnimState.victory);
            CheckRoleAnimState(RoleAnimState.skill_99);
            if (_tobattle != _battle)
            {
                _animator.SetBool("battle", _tobattle);
                _battle = _tobattle;
            }
            // Once the Animator has settled in the requested state, the trigger goes to -1 so the
            // transition does not fire again. Example: trigger 7, detected state value 7, no
            // transition gives -1. Triggers 0 and 1 are never reset, and neither is a trigger set
            // by SetState since the last FixState.
            if (!_animator.IsInTransition(0) && trigger == (int)_state && !stateSettle && trigger != 0 && trigger != 1)
            {
                _animator.SetInteger("trigger", -1);
            }
            // Speed is applied only on a state change. For example, entering stand applies the
            // move-speed factor and leaving it drops that factor.
            if (_state != _lastState)
            {
                _animator.speed = Speed(_state);
            }
            stateSettle = false;
        }
        void CheckRoleAnimState(RoleAnimState ras)
        {
            if (_stateInfo.IsName(GetNameByRoleAnimState(ras)))
            {
                _state = ras;
            }
        }
        /// <summary>
        /// Stored even while not ready, but the next SetState or PlayAnim overwrites _speed.
        /// </summary>
        public void SetAnimSpeed(float speed)
        {
            _speed = speed;
            if (AnimReady)
            {
                _animator.speed = Speed(_state);
            }
        }
        public void SetMoveSpeed(float speed)
        {
            _moveSpeed = speed;
            if (AnimReady)
            {
                _animator.speed = Speed(_state);
            }
        }

        #endregion

        #region  加载
        /// <summary>
        /// Order matters: cancel any pending load, release the loaded resource, then drop the
        /// Animator reference.
        /// </summary>
        public void Dispose()
        {
            Cancel();
            UnInstal();
            ClearAnim();
        }
        /// <summary>
        /// Disposes any previous load, then asks ResManager for the controller. AnimOK finishes the
        /// work asynchronously and notifies the RoleRender.
        /// </summary>
        public void StartLoad(RenderData RD)
        {
            Dispose();
            _rd = RD;
            _animPath = RD.AnimPath;

            //城市中，分为N种动作集
            if (_rr.mgr == 1 || _rr.mgr == 2)
            {
                // Appends the numeric ACType, so each type loads its own controller. Example: an
                // AnimPath of "role/a" with a type value of 2 becomes "role/a2".
                _animPath += (int)_acType;
            }
            if (_rr != null && _animPath != null)
            {
                _loading = true;
                _animOk = false;
                ResManager.Instance.LoadRes(_animPath, AnimOK);

            }
            else
            {
                XLogger.Warning("Anim配置信息不足，无法加载");
                _rr.LogicStay(true);
            }
        }

        /// <summary>
        /// Repeats StartLoad with the last RenderData; before the first StartLoad it does nothing.
        /// </summary>
        public void ReLoad()
        {
            if (_rd != null)
            {
                StartLoad(_rd);
            }
        }
        /// <summary>
        /// Load callback. The `as` cast leaves _controller null when the resource is not a
        /// RuntimeAnimatorController, and InitAnim then fails. On success, _done is set and the
        /// RoleRender is told that loading has finished.
        /// </summary>
        public void AnimOK(LoadResult lr)
        {
            if (lr.item != null)
            {
                _animItem = lr.item;
                _controller = _animItem.res as RuntimeAnimatorController;
                _animOk = true;
                //如果没有 Render 则不能为 loading
                if (_rr != null)
                {
                    _done = true;
                    _loading = false;
                    _rr.OnFinishLoad();
                }
                else
                {
                    XLogger.Error("AnimCtrl 没有 Render");
                }
            }
            else
            {
                XLogger.Error("加载 {0}:Animator失败", _rr.ObName);
                _rr.LogicStay(true);
            }
        }
        /// <summary>
        /// Withdraws the request with the same path and callback that StartLoad registered.
        /// _loading is cleared either way.
        /// </summary>
        public void Cancel()
        {
            if (_loading)
            {
                ResManager.Instance.CancelLoadRes(_animPath, AnimOK);
            }
            _loading = false;
        }
        /// <summary>
        /// Releases the reference-counted item only after a successful load and clears _done.
        /// _controller keeps its value.
        /// </summary>
        void UnInstal()
        {
            if (_animOk)
            {
                if (_animItem != null)
                {
                    _animItem.ReleaseRef();
                    _animItem = null;
                }
                _animItem = null;
                _done = false;
            }
        }
        #endregion
    }

}
