/*
 * Drives a follow camera that sits on a sphere around a look point: pitch (angle) about X, yaw
 * (horAngle) about Y and a distance, plus a triangle-wave shake offset. ManualLateUpdate does the
 * per-frame work. A timed lerp from LerpMove or SimpleLerpMove takes over from normal damped
 * following until it ends. cinemaMode hands the transform to DOTween moves and rotations instead.
 * The public fields hold desired values, and the private _current* fields ease toward them each
 * frame. One static instance and two persistent helper objects are shared through static members.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

namespace Game.Manager {
    /// <summary>
    /// Nothing here calls ManualLateUpdate on its own, so the camera only moves when some other
    /// code, or one of the set*Imm and reset methods, calls it.
    /// </summary>
    public class SmoothFollowManager : MonoBehaviour {
        
        /**精度*/
        public float x_test = 4;
        public float z_test = 6;

        public float minCamDistance = 20.0f;

        /// <summary>
        /// Defaults that resetDefaultCamera, setPosImm and the end of SimpleLerpMove restore. An
        /// angle of 90 puts the camera straight above the look point, looking down.
        /// </summary>
        public const float default_distance = 300f;
        public const float default_angle = 90f;
        public const float default_city_angle = 25f;
        public const float default_move_angle = 30f;
        public const float default_fight_angle = 40f;
        public const float default_horAngle = 0f;
        public const float default_fov = 35f;

        /// <summary>
        /// Added to target.position to form the look point. It starts at zero because
        /// default_offset is a zero vector.
        /// </summary>
        public Vector3 targetOffset = default_offset;
        /// <summary>
        /// Desired distance. _distance follows it at distanceDamping per second, except during a
        /// timed lerp, which sets both directly.
        /// </summary>
        public float distance = 300f;
        /**多少帧刷新一次当前城视镜头*/
        public static int CameraRefreshTimeDef = 10;

        /// <summary>
        /// Desired pitch in degrees. With 25 the camera is lower and looks further ahead than with
        /// the top-down 90.
        /// </summary>
        public float _angle = 90f;

        public float angle {
            get {
                return _angle;
            }
            set {
                _angle = value;
            }
        }

        /// <summary>
        /// Each damping value is multiplied by the frame delta and used as a Lerp fraction, which
        /// Unity clamps to 1. With 100 and a 0.016 s frame the fraction is 1.6, clamped to 1, so
        /// the axis point snaps to the look point every frame.
        /// </summary>
        public float movementAxisDamping = 100.0f;
        public float lerpAxisDamping = 5.0f;
        public float distanceDamping = 2.0f;
        public float rotateHDamping = 1.0f;
        public float rotateVDamping = 5.0f;
        /// <summary>
        /// Desired field of view. _currentFov eases toward it at a fixed rate of 2 per second.
        /// </summary>
        public float FOV = 35f;

        public	float _horAngle = 0.0f;//旋转角度
        public float horAngle {
            get {
                return _horAngle;
            }
            set {
                _horAngle = value;
            }
        }
        /// <summary>
        /// Created on first access and kept across scene loads. Unity's null comparison also treats
        /// a destroyed object as null, so a destroyed helper is rebuilt on next access. Awake makes
        /// it the default target.
        /// </summary>
        static GameObject _camFollowObj = null;
        public static GameObject camFollowObj {
            get {
                if (null == _camFollowObj) {
                    _camFollowObj = new GameObject("camFollowObj");
                    DontDestroyOnLoad(_camFollowObj);
                }
                return _camFollowObj;
            }
        }

        /// <summary>
        /// When set, ManualLateUpdate stops before following, so DOTween moves and rotations are
        /// not overwritten. Only resetCamera clears it.
        /// </summary>
        public bool cinemaMode = false;
        /// <summary>
        /// Set in Awake, so the last instance to wake is the one used by MoveSlow and the slowTurn
        /// methods.
        /// </summary>
        public static SmoothFollowManager inst;
        static GameObject _hero_followObject = null;
        /// <summary>
        /// When true, targetPos is a fixed look point, and target is neither read nor used to face
        /// faceRole.
        /// </summary>
        public bool targetLess = false;
        public Transform target;
        /// <summary>
        /// While set, the timed lerp is skipped in ManualLateUpdate, and FaceCamera turns the yaw
        /// toward this object.
        /// </summary>
        public Transform faceRole = null;//看着角色旁白
        public Vector3 targetPos = default_offset;
        /// <summary>
        /// The object resetCamera returns to following, created and kept across loads like
        /// camFollowObj.
        /// </summary>
        public static GameObject hero_followObject {
            get {
                if (null == _hero_followObject) {
                    _hero_followObject = new GameObject("hero_followObject");
                    DontDestroyOnLoad(_hero_followObject);
                }
                return _hero_followObject;
            }
        }

        public float cameraTurnTime = 30f;//镜头旋转推移时间  2015.7.14修改为30，为了解决镜头缓动的问题
        public float scene_move_angle = 30f;//x.z 不会变化，跑动时候的角度
        public float scene_default_angle = 25f;//x.z 不会变化,停止状态下的默认角度
        public float scene_move_distance = 20;//x.z 不会变化，跑动的距离
        public float scene_default_distance = 15;//x.z 不会变化，默认情况下的距离
        public float scene_distance_change_time = 1f;//角度和距离改变时间
        int[] childScaleDefaultDistance = { 20, 35, 45, 55, 70, 85, 100, 110, 120, 130, 140, 150, 160, 170, 180, 190, 200, 210, 220, 225, 230, 235, 240, 245, 250 };//镜头动态缩放的阶段距离

        /// <summary>
        /// FaceCamera uses the *_min values when faceRole is nearer than 6 units and the *_max
        /// values beyond 20, so the 20-unit distance applies close up and the 8-unit distance far
        /// away.
        /// </summary>
        public float face_dist_min = 20f; //看着玩家角色，角色所在范围比较近
        public float face_dist_max = 8f;
        public float face_angle_min = 50f;
        public float face_angle_max = 10f; //面朝角色的状态 距离角度适量修改
        public float face_rotateDamp_min = 0.08f; //镜头水平旋转的速度比较慢，看起来拉伸
        public float face_rotateDamp_max = 1f;
        public float currentAngle = default_angle;
        /// <summary>
        /// Set through OpenSmoothCameraCtrl. When true, ManualLateUpdate calls
        /// CameraSlowChangeInCity once every CameraRefreshTimeDef frames.
        /// </summary>
        public bool move_camera_ctrl = false;
        /// <summary>
        /// Shake state. _shakeTimer counts down from _shakeTime, and the per-axis phases offset the
        /// triangle waves.
        /// </summary>
        private Vector3 _shakeOffset = Vector3.zero;
        private Vector3 _shakeAmount = Vector3.zero;
        private float _shakeTimer = 0f;
        private float _shakeTime = 0f;
        private float _phaseX = 0;
        private float _phaseY = 0;
        private float _phaseZ = 0;
        private float _shakeFrequency = 100f;//一秒之内的震动次数值
        private static Vector3 default_offset = new Vector3(0f, 0f, 0f);
        /// <summary>
        /// Raises the look point 2 units for the lerp_type 1 orbit in SimpleLerpMove.
        /// </summary>
        private static Vector3 default_lerp_offset = new Vector3(0f, 2f, 0f);
        /// <summary>
        /// Smoothed values actually applied to the transform and camera. _currentOffsetPos is the
        /// spherical offset from _currentAxisPos.
        /// </summary>
        private Vector3 _currentOffsetPos = Vector3.zero;
        private Vector3 _currentAxisPos = Vector3.zero;
        private float _distance = default_distance;
        private float _currentAngle = default_angle;
        private float _currentHorAngle = 0f;
        private float _currentFov = default_fov;

        public static Vector3 _vShake = new Vector3(0, 0.1f, 0);//竖震动
        public static Vector3 _hShake = new Vector3(0.1f, 0, 0);//横震动
        /// <summary>
        /// The _constant check is made at call time, while the new shake's values are only stored
        /// after the delay. During a constant shake, only another constant request gets through.
        /// </summary>
        public void startShake(Vector3 amount, float angle, float time, bool constant = false, float frequency = 15f, float delay = 0f) {
            if (_constant && !constant) {
                return;
            }
            StartCoroutine(delayShake(amount, angle, time, constant, frequency, delay));
        }
        /// <summary>
        /// A negative angle picks a random yaw for the shake direction and a random phase per axis
        /// within one period, so the axes drift apart. Otherwise all three phases equal the period
        /// and the axes move in step. Example: frequency 15 gives a period of about 0.067 s.
        /// </summary>
        IEnumerator delayShake(Vector3 amount, float angle, float time, bool constant, float frequency, float delay) {
            yield return new WaitForSeconds(delay);
            float period = 1f / frequency;
            if (angle < 0) {
                angle = Random.Range(0, 360);
                Vector3 input = Quaternion.AngleAxis(angle, Vector3.up) * amount;
                _shakeAmount = input;
                _phaseX = Random.Range(0f, period);
                _phaseY = Random.Range(0f, period);
                _phaseZ = Random.Range(0f, period);
            }
            else {
                Vector3 input = Quaternion.AngleAxis(angle, Vector3.up) * amount;
                _shakeAmount = input;
                _phaseX = period;
                _phaseY = period;
                _phaseZ = period;
            }
            // _shakeTime keeps the full length for the falloff ratio, and _shakeTimer counts down
            // from it.
            _shakeTime = _shakeTimer = time;
            _shakeFrequency = frequency;
            _constant = constant;
        }

        /// <summary>
        /// ManualLateUpdate also calls this once the timer runs out, which clears _constant. A
        /// constant shake therefore still ends after its time and only blocks other shakes while it
        /// lasts.
        /// </summary>
        public void endShake() {
            _constant = false;
            _shakeTimer = 0;
            _shakeOffset = Vector3.zero;
        }

        private bool _constant = false;
        /// <summary>
        /// Only moves when the followed point shifts at least 1 unit in x or z. See UpdateShowPos.
        /// </summary>
        private Vector3 lastTargetPos = Vector3.zero;
        /// <summary>
        /// A timed lerp runs from the _org_* values, captured when LerpMove is called, to the _to_*
        /// values.
        /// </summary>
        private bool _lerpMove = false;
        private Vector3 _org_pos;
        private float _org_angle;
        private float _org_horangle;
        private float _org_distance;
        private float _org_fov;
        private Vector3 _to_pos;
        private float _to_angle;
        private float _to_horangle;
        private float _to_distance;
        private float _to_fov;
        /// <summary>
        /// lerp_timer counts down the remaining seconds, and lerp_last_time keeps the total so
        /// LerpUpdate can work out the fraction done.
        /// </summary>
        private float lerp_timer;
        private float lerp_last_time;
        /// <summary>
        /// Pending hold-then-return timer from SimpleLerpMove. LerpMove and setPosImm cancel it.
        /// </summary>
        private vp_Timer.Handle lerpTimerHandle = null;//留一个void用

        /// <summary>
        /// Counts frames down to the next CameraSlowChangeInCity call.
        /// </summary>
        private int CurrentCameraRefreshTime = 10;
        private bool Tick2Once = true;//tick2 走一次

        void Awake() {
            inst = this;
            // Reading both properties creates the persistent helper objects up front.
            GameObject go = hero_followObject;
            GameObject parentGo = camFollowObj;
            if (parentGo != null) {
                target = parentGo.transform;//target的position就是看向的目标
            }
        }
        void Start() {
        }

        public void restoreFov() {
        }

        public void restoreDis() {
        }

        /// <summary>
        /// Switches to a fixed look point. target is left set, but ManualLateUpdate ignores it
        /// while targetLess is true.
        /// </summary>
        public void focusPos(Vector3 pos) {
            targetLess = true;
            targetPos = pos;
        }

        /// <summary>
        /// A call with the current state does nothing. Turning it on sets pitch 25 and distance
        /// 300, which ease in over later frames. Turning it off snaps back to the defaults through
        /// resetDefaultCamera.
        /// </summary>
        public void OpenSmoothCameraCtrl(bool open) {//开启镜头缓动系统
            if (open == move_camera_ctrl) {
                return;
            }
            move_camera_ctrl = open;
            if (move_camera_ctrl) {
                angle = default_city_angle;
                distance = default_distance;
            }
            else {
                resetDefaultCamera();
            }
        }

        /// <summary>
        /// 镜头简单的移动
        /// </summary>
        /// <param name="change_angle">Change_angle.</param>
        /// <param name="change_horangle">Change_horangle.</param>
        /// <param name="change_distance">Change_distance.</param>
        /// <param name="change_fov">Change_fov.</param>
        /// <param name="inTime">In time.</param>
        /// <param name="holdTime">Hold time.</param>
        /// <param name="outTime">Out time.</param>
        /// <param name="lerp_type">Type:0,设定的角度;1,自动向左、向右.</param>
        public void SimpleLerpMove(int lerp_type, float change_angle, float change_horangle, float change_distance, float change_fov, float inTime, float holdTime, float outTime) {
            // Cancelling here means a new call replaces a pending return to defaults from an
            // earlier call.
            if (lerpTimerHandle != null) {
                lerpTimerHandle.Cancel();
            }
            // Type 1 takes the change values as absolute targets. Type 0 adds them to the current
            // desired pitch and yaw and to the default distance and FOV. Example: type 0 with
            // angle 90 and change_angle -20 lerps to 70 over inTime, then returns to 90 after
            // inTime plus holdTime.
            if (lerp_type == 1) {//镜头左右绕着自己旋转
                targetOffset = default_lerp_offset;
                // Rewrites the yaw target to the equivalent angle nearest the current yaw, so the
                // orbit never turns the long way round.
                change_horangle = FixAngle(change_horangle, this.horAngle, 180f);//角度戒指，针对角度的-360转换，比较小角度的改变值，如果 在-180~180做出改变，就不会做旋摄像机的角度旋转。。。
                LerpMove(false, Vector3.zero, change_angle, change_horangle, change_distance, change_fov, inTime);
            }
            else {
                LerpMove(false, Vector3.zero, angle + change_angle, horAngle + change_horangle,
                    default_distance + change_distance, default_fov + change_fov, inTime);
            }
            // The timer has to be created after LerpMove, because LerpMove cancels and clears any
            // handle that already exists.
            float holdTime1 = inTime + holdTime;
            lerpTimerHandle = new vp_Timer.Handle();
            vp_Timer.In(holdTime1, delegate () {
                // The return lerp starts from whatever smoothed values exist when the timer fires.
                // Because use_pos is false, it follows the target again.
                lerpTimerHandle = null;//清理timer
                targetOffset = default_offset;
                angle = default_angle;
                horAngle = 0F;
                LerpMove(false, Vector3.zero, angle, horAngle, default_distance, default_fov, outTime);
            }, lerpTimerHandle);
        }

        /// <summary>
        /// use_pos:如果是true,镜头从当前的targetPos缓动到to_pos
        /// </summary>
        /// <param name="use_pos"></param>
        /// <param name="to_pos"></param>
        /// <param name="to_angle"></param>
        /// <param name="to_horangle"></param>
        /// <param name="to_distance"></param>
        /// <param name="to_fov"></param>
        /// <param name="time"></param>
        public void LerpMove(bool use_pos, Vector3 to_pos, float to_angle, float to_horangle, float to_distance, float to_fov, float time) {
            // A new lerp drops any pending SimpleLerpMove return.
            if (lerpTimerHandle != null) {
                lerpTimerHandle.Cancel();
                lerpTimerHandle = null;//清理timer
            }
            // LerpMove sets the near clip plane to 0.3, and resetDefaultCamera sets it back to
            // 2.5.
            Camera.main.nearClipPlane = 0.3f;//遮挡角度
            _lerpMove = true;
            if (use_pos) {
                targetLess = true;
                // Clearing target means the camera keeps looking at the fixed point after the lerp
                // ends, until resetCamera or another call sets a target.
                target = null;
                _org_pos = this.targetPos;
                _to_pos = to_pos;
            }
            else {
                targetLess = false;
            }
            // Starting values are the smoothed values, not the desired ones, so the lerp begins
            // exactly where the camera is.
            _org_angle = _currentAngle;
            _org_horangle = _currentHorAngle;
            _org_distance = _distance;
            _org_fov = _currentFov;
            _to_angle = to_angle;
            _to_horangle = to_horangle;
            _to_distance = to_distance;
            _to_fov = to_fov;
            // A time of 0 makes LerpUpdate use a fraction of 1, so the lerp lands on the end
            // values in a single frame.
            lerp_last_time = lerp_timer = time;
        }

        /// <summary>
        /// The to_* arguments are total changes, not targets. They are split into time/timef equal
        /// steps, added to inst's desired values at i*timef seconds through DelayTool.delayFunc.
        /// Example: time 1, timef 0.1, to_angle 30 gives ten +3 steps. With time 1 and timef 0.3,
        /// times is 3.33, so three steps of to_angle/3.33 apply only about 90% of the change. If
        /// times is below 1, no step runs and onSlowComplete never fires.
        /// </summary>
        public void MoveSlow(float to_angle, float to_distance, float to_horangle, float to_fov, float time, float timef) {
            float times = time / timef;
            float del_angle = to_angle / times;
            float del_distance = to_distance / times;
            float del_horangle = to_horangle / times;
            float del_fov = to_fov / times;
            int count = 0;
            //doDelay
            for (int i = 0; i < (int)times; i++) {
                float delT = i * timef;
                DelayTool.delayFunc(delT, delegate () {
                    count++;
                    inst.angle += del_angle;
                    inst.distance += del_distance;
                    inst.horAngle += del_horangle;
                    inst.FOV += del_fov;
                    // Only the callback that raises count to the number of steps schedules
                    // completion. onSlowComplete is fired 0.5 s later and cleared before the call,
                    // so it runs once.
                    if (count == (int)times) {
                        //判断为最后一帧
                        float till_end_t = 0.5f;
                        DelayTool.delayFunc(till_end_t, delegate () {
                            if (onSlowComplete != null) {
                                VoidDelegate cb = onSlowComplete;
                                onSlowComplete = null;
                                cb();
                            }
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Returns true while a timed lerp is active. On the frame the timer runs out it applies
        /// fraction 1 and returns false, so ManualLateUpdate goes on with normal following in that
        /// same frame.
        /// </summary>
        private bool LerpUpdate() {
            if (_lerpMove) {//缓动
                lerp_timer -= Time.deltaTime;
                if (lerp_timer <= 0) {
                    _lerpMove = false;
                    lerp_timer = 0;
                }
                float percent = 1f;
                if (lerp_last_time > 0) {
                    // Fraction done = 1 - remaining/total. Example: total 2 s with 0.5 s elapsed
                    // gives 0.25.
                    percent = 1f - lerp_timer / lerp_last_time;
                }
                angle = _currentAngle = Mathf.Lerp(_org_angle, _to_angle, percent);
                horAngle = _currentHorAngle = Mathf.Lerp(_org_horangle, _to_horangle, percent);
                if (targetLess) {
                    targetPos = _currentAxisPos = Vector3.Lerp(_org_pos, _to_pos, percent);
                }
                else if (target != null) {
                    targetPos = target.position + targetOffset;
                    // While following a target, the axis point chases the moving look point with
                    // damping instead of following a fixed path.
                    _currentAxisPos = Vector3.Lerp(_currentAxisPos, targetPos, lerpAxisDamping * Zero.ZeroEngine.Base.TimeHelper.curDeltaTime);
                }
                distance = _distance = Mathf.Lerp(_org_distance, _to_distance, percent);
                // The offset starts distance units back along -Z, is pitched about X, then yawed
                // about Y. At pitch 90 it becomes (0, distance, 0), straight above the axis point.
                // The rotation below uses the same pitch and yaw, so the camera faces the axis
                // point.
                Vector3 input = new Vector3(0.0f, 0.0f, -_distance);//计算相机跟随的位置
                input = Quaternion.AngleAxis(_currentAngle, Vector3.right) * input;//以y轴移动的角度
                input = Quaternion.AngleAxis(_currentHorAngle, Vector3.up) * input;//基于x轴的移动值，也就是当前的角度
                _currentOffsetPos = input;
                transform.position = _currentAxisPos + _currentOffsetPos + _shakeOffset;
                transform.rotation = Quaternion.AngleAxis(_currentHorAngle, Vector3.up) *
                    Quaternion.AngleAxis(_currentAngle, Vector3.right);
                FOV = _currentFov = Mathf.Lerp(_org_fov, _to_fov, percent);
                // The minimum of 1 applies only to the camera's field of view. FOV keeps the
                // interpolated value.
                if (_currentFov <= 0) {
                    _currentFov = 1;
                }
                GetComponent<Camera>().fieldOfView = _currentFov;
            }
            return _lerpMove;
        }

        /// <summary>
        /// 对角度的处理
        /// </summary>
        /// <returns>The angle.</returns>
        /// <param name="in_angle">In angle.</param>
        /// <param name="comp_angle">Comp angle.</param>
        /// <param name="change_value">Change value.</param>
        private float FixAngle(float in_angle, float comp_angle, float change_value) {
            // Only acts when the two angles differ by change_value or more. It then returns the
            // value equal to in_angle modulo 360 that lies within 180 of comp_angle. Trace: in 10,
            // comp 350 gives rn 0 and res 350, in_res 10. The gap of 340 is over 180 and 10 < 350,
            // so the result is 370. Float % keeps the dividend's sign, hence the fixes for
            // negative values.
            if (Mathf.Abs(in_angle - comp_angle) >= change_value) {
                int rn = (int)(comp_angle / 360);//计算倍数
                float tran = comp_angle % 360;
                float res = tran;//[-360.........360]
                bool plus_360 = false;//最后，再加复数圈，添加辅助补救圈数的位置转换
                if (res < 0) {
                    res = 360 + res;//[0,....360]
                    plus_360 = true;
                }
                float in_tran = in_angle % 360;
                float in_res = in_tran;
                if (in_res < 0) {
                    in_res = 360 + in_res;//[0..........360];
                }
                in_angle = in_res;
                if (Mathf.Abs(in_res - res) > 180) {
                    if (in_res < res) {
                        in_angle += 360;
                    }
                    else {
                        in_angle -= 360;//180-360=-180相对正转角度就是180
                    }
                }
                // comp_angle was negative and was shifted up a turn to compare, so the result is
                // shifted back down a turn.
                if (plus_360) {//用来补助应该-这圈，得角度转化
                    in_angle -= 360;
                }
                in_angle += rn * 360;
            }
            return in_angle;
        }

        /// <summary>
        /// LookAt temporarily rotates the target to read the yaw toward faceRole. The saved
        /// rotation is then put back, so the target's facing is unchanged afterwards.
        /// </summary>
        private void FaceCamera() {//面朝相机
            if (faceRole != null && target != null) {
                // 计算朝向
                Quaternion backRotation = target.gameObject.transform.rotation;//记住角色朝向
                target.gameObject.transform.LookAt(faceRole.gameObject.transform);//看向feceRole
                Vector3 lookAngles = target.transform.rotation.eulerAngles;
                float toRotationY = lookAngles.y;
                toRotationY = FixAngle(toRotationY, horAngle, 180f);
                horAngle = toRotationY;
                target.transform.rotation = backRotation;

                // 计算夹角
                float distance_look_rot = Vector3.Distance(faceRole.gameObject.transform.position, target.gameObject.transform.position);
                if (distance_look_rot < 6.0f) {//距离小于6米的情况
                    distance = face_dist_min;
                    angle = face_angle_min;
                    rotateHDamping = face_rotateDamp_min;
                }
                else if (distance_look_rot > 20.0f) {
                    distance = face_dist_max;
                    angle = face_angle_max;
                    rotateHDamping = face_rotateDamp_max;
                }
                else {//中间
                    // 14 is the width of the 6-to-20 band. Example: at 13 units the fraction is
                    // 0.5, giving distance 14, angle 30 and rotateHDamping of about 0.08 + 0.92 ×
                    // 0.435 ≈ 0.48.
                    distance = face_dist_min + (face_dist_max - face_dist_min) * (distance_look_rot - 6.0f) / 14.0f;
                    angle = face_angle_min + (face_angle_max - face_angle_min) * (distance_look_rot - 6.0f) / 14.0f;
                    rotateHDamping = face_rotateDamp_min + (face_rotateDamp_max - face_rotateDamp_min) * Mathf.Pow((distance_look_rot - 6.0f) / 14.0f, 1.2f);
                }

            }
        }

        /// <summary>
        /// Order per call: timed lerp, then the cinemaMode stop, then a check for a target or fixed
        /// point, then look point and facing, damped pitch and yaw, position and distance, shake,
        /// transform, FOV, UpdateShowPos and the city-mode counter. Any step after an early return
        /// is skipped for that frame.
        /// </summary>
        public void ManualLateUpdate() {
            if (faceRole == null && LerpUpdate()) {
                return;
            }
            if (cinemaMode) {//对话状态下不执行缓动镜头
                return;
            }
            if (null == target && (!targetLess)) {//人player都null了
                return;
            }
            if (!targetLess) {
                targetPos = target.position + targetOffset;//镜头看向的目标在目标的xz坐标,基带xy坐标.
                FaceCamera();
            }
            _currentAngle = Mathf.Lerp(_currentAngle, angle, rotateVDamping * Zero.ZeroEngine.Base.TimeHelper.curDeltaTime);
            // With 360 this only unwraps when the gap is a full turn or more. Example: current 10
            // and desired 400 make current 370, so the lerp turns 30 degrees instead of 390.
            _currentHorAngle = FixAngle(_currentHorAngle, horAngle, 360f);
            _currentHorAngle = Mathf.Lerp(_currentHorAngle, horAngle, rotateHDamping * Zero.ZeroEngine.Base.TimeHelper.curDeltaTime);
            getCurrentPos();
            // Falloff is remaining/total, taken before the decrement, so it goes linearly from 1
            // down toward 0.
            float shakeFte = shakeFalloff(_shakeTimer);//震荡衰减度
            _shakeTimer -= Zero.ZeroEngine.Base.TimeHelper.curDeltaTime;
            if (_shakeTimer > 0) {
                float x = _shakeAmount.x * shakeFte;
                float y = _shakeAmount.y * shakeFte;
                float z = _shakeAmount.z * shakeFte;
                float t = _shakeTimer;
                float _t1 = t + _phaseX;//相位偏移，尽量不与其他轴向的偏移重合
                float _t2 = t + _phaseY;
                float _t3 = t + _phaseZ;
                float T = 1 / _shakeFrequency;
                float extrAmache = (_shakeAmount.magnitude * shakeFte) * 0.5f;
                // Each axis gets its own phase-shifted triangle wave. An extra wave along the
                // camera's forward axis, at half the falloff-scaled magnitude, pushes the camera
                // in and out.
                _shakeOffset = new Vector3(triFun(_t1, x, T), triFun(_t2, y, T), triFun(_t3, z, T)) + transform.forward * triFun(t, extrAmache, T);
            }
            else {
                endShake();
            }
            transform.position = _currentAxisPos + _currentOffsetPos + _shakeOffset;
            transform.rotation = Quaternion.AngleAxis(_currentHorAngle, Vector3.up) *
                Quaternion.AngleAxis(_currentAngle, Vector3.right);
            _currentFov = Mathf.Lerp(_currentFov, FOV, 2f * Zero.ZeroEngine.Base.TimeHelper.curDeltaTime);
            if (_currentFov <= 0) {
                _currentFov = 1;
            }
            GetComponent<Camera>().fieldOfView = _currentFov;
            UpdateShowPos();
            // This counter runs every frame that gets this far, whether or not move_camera_ctrl is
            // set.
            CurrentCameraRefreshTime--;
            if (move_camera_ctrl && CurrentCameraRefreshTime <= 0) {
                CameraSlowChangeInCity();
                CurrentCameraRefreshTime = CameraRefreshTimeDef;
            }
        }

        /// <summary>
        /// 方便目标物体stop时，dis有一定关系
        /// </summary>
        private void UpdateShowPos() {
            if (target == null) {
                if (Mathf.Abs(targetPos.x - lastTargetPos.x) >= 1 || Mathf.Abs(targetPos.z - lastTargetPos.z) >= 1) {
                    lastTargetPos = targetPos;
                }
            }
            else {
                if (Mathf.Abs(target.position.x - lastTargetPos.x) >= 1 || Mathf.Abs(target.position.z - lastTargetPos.z) >= 1) {
                    lastTargetPos = target.position;
                }
            }
        }

        public void setPosImm() {
            // Only when a SimpleLerpMove return is pending are the defaults restored and the lerp
            // stopped. Otherwise an active LerpMove keeps running.
            if (lerpTimerHandle != null) {
                angle = default_angle;
                horAngle = 0F;
                targetOffset = default_offset;
                distance = default_distance;
                FOV = default_fov;
                lerpTimerHandle.Cancel();
                lerpTimerHandle = null;//手动清理timer
                _lerpMove = false;
            }
            // Snaps the smoothed pitch, yaw, distance and axis point to their desired values and
            // runs one update. The field of view is not snapped and keeps easing.
            if (targetLess || target == null)
            {
                _currentAxisPos = targetPos;
            }
            else {
                _currentAxisPos = target.position + targetOffset;
            }
            _currentAngle = angle;
            _currentHorAngle = horAngle;
            _distance = distance;
            ManualLateUpdate();
        }
        public void setHorAngleImm(float value) {
            horAngle = _currentHorAngle = value;
            ManualLateUpdate();
        }

        /// <summary>
        /// Takes effect on the next ManualLateUpdate, since no update is run here.
        /// </summary>
        public void setDisImm(float value) {
            distance = _distance = value;
        }

        public void setFOVImm(float value) {
            FOV = _currentFov = value;
        }

        private float shakeFalloff(float time) {
            float y = time / _shakeTime;
            return y;
        }

        /// <summary>
        /// Triangle wave with period T and peak a. mt is t modulo T. The result is a at mt 0, -a at
        /// mt T/2 and a again at T. Example: T 0.1 and t 0.025 give mt 0.025 and 2a × 0.5 - a = 0.
        /// </summary>
        private float triFun(float t, float a, float T) {
            float mt = t - ((int)(t / T) * T);
            return 2 * a * Mathf.Abs(1 - (2 / T) * mt) - a;
        }

        /// <summary>
        /// Eases the axis point and distance toward their desired values, then rebuilds the
        /// spherical offset from the already-smoothed pitch and yaw.
        /// </summary>
        private void getCurrentPos() {//实时计算出_camera相对target的位置和需要的缩放
            _currentAxisPos = Vector3.Lerp(_currentAxisPos, targetPos,
                movementAxisDamping * Zero.ZeroEngine.Base.TimeHelper.curDeltaTime);
            _distance = Mathf.Lerp(_distance, distance,
                distanceDamping * Zero.ZeroEngine.Base.TimeHelper.curDeltaTime);
            Vector3 input = new Vector3(0.0f, 0.0f, -_distance);
            input = Quaternion.AngleAxis(_currentAngle, Vector3.right) * input;
            input = Quaternion.AngleAxis(_currentHorAngle, Vector3.up) * input;
            _currentOffsetPos = input;
        }

        /// <summary>
        /// 场景分割模式摄像机样式
        /// </summary>
        private void CameraSlowChangeInCity() {
        }

        /// <summary>
        /// 缓转角度
        /// </summary>
        /// <param name="fromAngle"></param>
        /// <param name="toAngle"></param>
        /// <param name="turnTime"></param>
        private void slowTurnToAngle(float fromAngle, float toAngle, float turnTime) {
            // Moves inst.angle by one step of |from - to| / turnTime toward toAngle on each call.
            // Example: 90 to 25 with turnTime 30 subtracts about 2.17 per call. It has no stop at
            // toAngle of its own.
            float turnAngle = Mathf.Abs(fromAngle - toAngle) / turnTime;
            if (turnAngle == 0) return;
            if (fromAngle > toAngle) {
                inst.angle = inst.angle - turnAngle;
            }
            else {
                inst.angle = inst.angle + turnAngle;
            }
        }

        /// <summary>
        /// 缓转距离
        /// </summary>
        /// <param name="fromDistance"></param>
        /// <param name="toDistance"></param>
        /// <param name="turnTime"></param>
        private void slowTurnToDistance(float fromDistance, float toDistance, float turnTime) {
            // Same stepping as slowTurnToAngle, applied to inst.distance.
            float turnDistance = Mathf.Abs(fromDistance - toDistance) / turnTime;
            if (turnDistance == 0) return;//微量间距,不折射
            if (fromDistance > toDistance) {
                inst.distance = inst.distance - turnDistance;
            }
            else {
                inst.distance = inst.distance + turnDistance;
            }
        }

        public void resetDefaultCamera() {
            // Clearing _lerpMove stops a running timed lerp at once. The one ManualLateUpdate call
            // then starts easing toward the defaults rather than jumping to them.
            Camera.main.nearClipPlane = 2.5f;
            _lerpMove = false;
            distance = default_distance;
            angle = default_angle;
            horAngle = 0f;
            FOV = default_fov;
            ManualLateUpdate();
        }

        public void resetCamera(float dis = 0f, float agl = 0f, float horAgl = 0f) {
            // Detaches the main camera from any parent and leaves cinema mode, so following
            // resumes on hero_followObject.
            Camera.main.transform.parent = null;
            cinemaMode = false;
            target = hero_followObject.transform;
            targetLess = false;
        }

        public delegate void CallBack(Object data);

        /// <summary>
        /// sourcePos is applied as a local position, but DOMove tweens the world position. A null
        /// callBack leaves any earlier callback in place.
        /// </summary>
        public void moveTo(Vector3 sourcePos, Vector3 targetPos, float time, CallBack callBack = null) {
            cinemaMode = true;
            if (callBack != null) {
                _callback = callBack;
            }
            this.gameObject.transform.localPosition = sourcePos;
            this.gameObject.transform.DOMove(targetPos, time).OnComplete(onComplete);
        }

        public void moveTo(Vector3 targetPos, float time, CallBack callBack = null) {
            // Starts the tween from the current local position.
            moveTo(this.gameObject.transform.localPosition, targetPos, time, callBack);
        }

        public void rotationTo(Vector3 rotation, float time, CallBack callBack = null) {
            cinemaMode = true;
            if (callBack != null) {
                _callback = callBack;
            }
            this.gameObject.transform.DORotate(rotation, time).OnComplete(onComplete);
        }

        /// <summary>
        /// One slot shared by moveTo and rotationTo. A later call with a callback replaces an
        /// earlier one that has not fired.
        /// </summary>
        private CallBack _callback;
        /// <summary>
        /// The callback is cleared before it is called, so one that starts another tween with a new
        /// callback keeps it. A second tween that completes later finds nothing to call, unless a new
        /// callback was set.
        /// </summary>
        public void onComplete() {
            // Completion does not clear cinemaMode, so following stays off until resetCamera.
            if (_callback != null) {
                CallBack cb = _callback;
                _callback = null;
                cb(this.gameObject);
            }
        }

        public delegate void VoidDelegate();
        /// <summary>
        /// Fired once by MoveSlow after its last step and then cleared, so it must be set again
        /// before each MoveSlow call.
        /// </summary>
        public VoidDelegate onSlowComplete;
    }
}
