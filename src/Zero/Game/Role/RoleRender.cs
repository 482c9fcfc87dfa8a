/*
 * Builds the render side of a game character and of a trigger object on top of BaseRender.
 * RoleRender gives its object a CharacterController capsule and a child "height" marker, and
 * passes load data, animation and movement calls to its AnimCtrl, ModelCtrl and LogicCtrl. Once
 * both model and animation report Done, it sizes the capsule from the body renderer. getMount
 * finds named transforms inside the loaded model, and the static findMountTarget resolves a role
 * from an object name ending in "_uid" through RenderShelter. TriggerRender pairs a ModelCtrl with
 * a TriggerCtrl, whose trigger sphere forwards enter events to a Lua function with both uids.
 */
using System;
using System.Linq;
using UnityEngine;
namespace Zero.Game.Role
{
    // 角色信息
    public class RoleRender : BaseRender
    {
        private AnimCtrl _animCtrl;
        private ModelCtrl _modelCtrl;
        private LogicCtrl _logicCtrl;
        /// <summary>
        /// While true, setAnimState and playAnimDirect are ignored.
        /// </summary>
        public bool isDead;
        /// <summary>
        /// Child of the role object that Update keeps at Pos plus RealHeight.
        /// </summary>
        private Transform _height;
        private CharacterController _cc;
        public RoleRender(ulong uid) : base(uid,"RR",RenderType.RoleRender)
        {
            _animCtrl = new AnimCtrl(this);
            _modelCtrl = new ModelCtrl(this);
            _logicCtrl = new LogicCtrl(this, 3.5f);
            _cc = gameObject.AddComponent<CharacterController>();
            // Center y 1 with height 2 puts the capsule bottom at the object's pivot, spanning 0
            // to 2 above it.
            _cc.center = new Vector3(0, 1, 0);
            _cc.radius = 0.5f;
            _cc.height = 2;
            GameObject height = new GameObject("height");
            height.transform .SetParent(gameObject.transform);
            // The marker starts at the capsule top, Pos + 2 up, until Update moves it.
            height.transform.position = Pos + _cc.height * Vector3.up;
            _height = height.transform;
            _cc.stepOffset = 0.8f;
            
        }
        /// <summary>
        /// 角色逻辑
        /// </summary>
        public LogicCtrl Ctrl
        {
            get { return _logicCtrl; }
        }
        /// <summary>
        /// 角色控制器
        /// </summary>
        public CharacterController CC
        {
            get { return _cc; }
        }
        /// <summary>
        /// 获取半径
        /// </summary>
        public override float Radius
        {
            get { return _cc.radius; }
            set { _cc.radius = value; }
        }

        /// <summary>
        /// 高度：bounding
        /// </summary>
        public override float Height
        {
            get { return _cc.height; }
            set
            {
                _cc.height = value;
                // Recentres at half the height so the bottom stays at the pivot, e.g. height 1.8
                // gives center (0, 0.9, 0); any x or z offset of the center is dropped.
                _cc.center = (Vector3.up * (_cc.height / 2));
            }
        }
        /// <summary>
        /// 真实高度：包含模型
        /// </summary>
        private float RealHeight
        {
            // The height of the body renderer's world-space top above Pos, which Update adds to
            // Pos; until the model loads it falls back to the capsule height.
            get
            {
                if (_modelCtrl.Done)
                    return _modelCtrl.Body.GetComponent<Renderer>().bounds.max.y - Pos.y;
                return Height;
            }
        }
        public ACType AcType
        {
            get
            {
                return _animCtrl.AcType;
            }
            set
            {
                _animCtrl.AcType = value;
            }
        }
       
        /// <summary>
        /// 设置角色模型
        /// </summary>
        /// <param name="go">模型实体</param>
        public void SetModel(GameObject go) {
            // Both controllers get the model before OnFinishLoad, which returns early unless both
            // report Done.
            _modelCtrl.SetModel(go);
            _animCtrl.SetModel(go);
            OnFinishLoad();
        }
        public void setAnimState(RoleAnimState state) {
            if (isDead == false)
            {
                _animCtrl.SetState(state);
            }
        }
        public void playAnimDirect(RoleAnimState state,float rate = 0,float speed = -1)
        {
            if (isDead == false)
            {
                _animCtrl.PlayAnim(state, rate,speed);
            }
        }
        public void SetBattle(bool battle)
        {
            _animCtrl.SetBattle(battle);
        }
        /// <summary>
        /// 获取挂点 Mount_Point.cs
        /// </summary>
        /// <param name="mount_type"></param>
        /// <returns></returns>
        public override Transform getMount(int mount_type)
        {
            // Ids follow Mount_Point; unknown ids fall to the root transform.
            switch (mount_type)
            {
                default:
                case 0://Mount_Point.MP_Root:
                    return gameObject.transform;
                case 1://Mount_Point.MP_Head:
                    Transform trhead = getMount("head");
                    // getMount(string) returns the root when no "head" exists; once the model is
                    // loaded a "head" object is made under it at Height above the root, so later
                    // calls find it by name. Before load the root is returned.
                    if (trhead == gameObject.transform)
                    {
                        if (_modelCtrl.Done)
                        {
                            var head = new GameObject("head");
                            head.transform.SetParent(_modelCtrl.getModel().transform);
                            head.transform.position = gameObject.transform.position + Vector3.up * Height;
                            trhead = head.transform;
                        }
                    }
                    return trhead;
                case 2://Mount_Point.MP_body1:
                    Transform trbody1 = getMount("body 1");
                    if (trbody1 == gameObject.transform) 
                    {
                        if (_modelCtrl.Done) 
                        {
                            var body1 = new GameObject("body 1");
                            body1.transform.SetParent(_modelCtrl.getModel().transform);
                            // Placed at half Height, the capsule's middle.
                            body1.transform.position = gameObject.transform.position + Vector3.up * Height / 2;
                            trbody1 = body1.transform;
                        }
                     }
                    return trbody1;
                // These ids only look up fixed names and return the root when the name is missing;
                // nothing is created.
                case 3:
                    return getMount("Lhand");
                case 4:
                    return getMount("Rhand");
                case 5:
                    return getMount("Lfoot");
                case 6:
                    return getMount("Rfoot");
                case 7:
                    return getMount("weapon");
                case 8:
                    return getMount("Lshoulder");
                case 9:
                    return getMount("Rshoulder");
                case 10:
                    return getMount("breast");
                case 11:
                    return getMount("back");
                case 12:
                    return getMount("waist");
                case 30:
                    return getMount("height");
            }
        }
        /// <summary>
        /// 获取名字挂点
        /// </summary>
        /// <param name="name"></param>
        /// <returns>挂点</returns>
        public override Transform getMount(string name)
        {
            if (gameObject == null) return null;
            // With no model yet every name resolves to the role's root transform.
            if (_modelCtrl.getModel() == null) return gameObject.transform;
            // The search includes inactive children and the model's own transform, and takes the
            // first match by name.
            var trs = _modelCtrl.getModel().GetComponentsInChildren<Transform>(true);

            foreach (var tr in trs)
            {
                if (tr.gameObject.name == name)
                {
                    // Each lookup resets the found mount's local scale to one.
                    tr.localScale = Vector3.one;
                    return tr;
                }
            }
            return gameObject.transform;
        }

        public static Transform findMountTarget(GameObject go, int mount_type)
        {
            var target = (Transform)null;

            var I = go.name.IndexOf('_');
            ulong uid = 0;

            // The uid is the text after the first '_': "npc_1024" gives 1024, while "a_b_7" fails
            // to parse and falls back to go.transform.
            if (I >= 0 && ulong.TryParse(go.name.Substring(I + 1), out uid))

            {
                var actor = RenderShelter.Instance.GetRender(uid) as RoleRender;

                if (actor != null)
                    return actor.getMount(mount_type);
            }

            target = go.transform;

            return target;
        }

        public static Transform findMountTarget(GameObject go, string name)
        {
            var target = (Transform)null;

            var I = go.name.IndexOf('_');

            ulong uid = 0;

            if (I >= 0 && ulong.TryParse(go.name.Substring(I + 1), out uid))
            {

                var actor = RenderShelter.Instance.GetRender(uid) as RoleRender;

                // Unlike the int overload, a parsed uid with no RoleRender behind it returns null
                // instead of go.transform.
                if (actor != null)
                    target = actor.getMount(name);
                else
                    return target;
            }
            else
            {
                target = go.transform;
            }

            return target;
        }
        public RoleAnimState getCurrentState() {
            return _animCtrl._state;
        }
        /// <summary>
        /// MOVE_TYPE.cs
        /// </summary>
        /// <param name="type">静、慢、快</param>
        /// <param name="time">过渡时间</param>
        public void setMoveAnimation(MOVE_TYPE type, float time)
        {
            this.setMoveValue(type, time);
        }
        public void setMoveValue(MOVE_TYPE type, float time)
        {
            // STAND, WALK and RUN blend to 0, 0.5 and 1 over time seconds; other values change
            // nothing.
            switch (type)
            {
                case MOVE_TYPE.STAND: 
                     _animCtrl.SetMixValue(0,time); 
                    break;
                case MOVE_TYPE.WALK:
                     _animCtrl.SetMixValue(0.5f,time);  
                break;
                case MOVE_TYPE.RUN: 
                    _animCtrl.SetMixValue(1, time); 
                    break;
            }
        }
        /// <summary>
        /// 动作播放速度
        /// </summary>
        /// <param name="speed"></param>
        public void setAnimSpeed(float speed)
        {
            _animCtrl.SetAnimSpeed(speed);
        }
        /// <summary>
        /// 基础移动速度
        /// </summary>
        /// <param name="speed"></param>
        public void SetMoveSpeed(float speed) {
            _animCtrl.SetMoveSpeed(speed);
            // Turn speed follows move speed tenfold, e.g. speed 3 gives TurnSpeed 30.
            if(_logicCtrl!=null)
                _logicCtrl.TurnSpeed = 10f * speed;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="elapsedTime"></param>
        public override void Update(float elapsedTime)
        {
            // The height marker is moved last, after ModelCtrl has updated, so RealHeight reads
            // the body bounds of this frame.
            base.Update(elapsedTime);
            _animCtrl.Update(elapsedTime);
            _modelCtrl.Update(elapsedTime);
            _logicCtrl.Update(elapsedTime);
            if(_height!=null)
                _height.position = Pos + Vector3.up * RealHeight;

        }
        /// <summary>
        /// 销毁
        /// </summary>
        public override void Dispose()
        {
            _animCtrl.Dispose();
            _modelCtrl.Dispose();
            _logicCtrl.Dispose();
            // The controllers are nulled after disposal, so Update, getMount and the load methods
            // must not run on a disposed role.
            _animCtrl = null;
            _modelCtrl = null;
            _logicCtrl = null;
            if (gameObject != null)
                GameObject.DestroyImmediate(gameObject);
            isDispose = true;
        }

        /// <summary>
        /// One-shot callback set by SetCallBack, run and cleared at the end of the next completed
        /// OnFinishLoad; setting it again replaces a pending one.
        /// </summary>
        private System.Action _loadcallback;

        /// <summary>
        /// 完成加载
        /// </summary>
        public override void OnFinishLoad()
        {
            // Runs the setup only once both model and animation report Done.
            if (_modelCtrl.Done == false || _animCtrl.Done == false) return;
            _animCtrl.InitAnim(_modelCtrl.getModel());

            var rotation = _modelCtrl.getModel().transform.rotation;
            // The model's rotation is cleared while measuring so the world-space bounds are those
            // of the unrotated body, then restored.
            _modelCtrl.getModel().transform.rotation = Quaternion.identity;
            // Radius is the larger horizontal extent, e.g. extents x 0.3 and z 0.4 give 0.4;
            // Height is the full vertical size, which also recentres the capsule.
            Radius = Mathf.Max(_modelCtrl.Body.GetComponent<Renderer>().bounds.extents.x, _modelCtrl.Body.GetComponent<Renderer>().bounds.extents.z);
            Height = _modelCtrl.Body.GetComponent<Renderer>().bounds.size.y;
            _modelCtrl.getModel().transform.rotation = rotation;

            base.OnFinishLoad();
            _isLoad = true;
            // A role already walking when its model arrives starts blending to the run pose over
            // 0.1 seconds.
            if (_logicCtrl.walking)
            {
                setMoveValue(MOVE_TYPE.RUN, 0.1f);
            }
            if (_loadcallback != null)
            {
                _loadcallback();
                _loadcallback = null;
            }
        }

        /// <summary>
        /// CanPlayHit, CanPlayComa and isStand only ask AnimCtrl.
        /// </summary>
        public bool CanPlayHit
        {
            get
            {
                return _animCtrl.canPlayHit();
            }
        }
        public bool CanPlayComa
        {
            get
            {
                return _animCtrl.canPlayComa();
            }
        }
        public bool isStand
        {
            get
            {
                return _animCtrl.isStand();
            }
        }
        public void SetCallBack(System.Action callback) {
            // A callback set after loading has finished waits for the next OnFinishLoad.
            _loadcallback = callback;
        }
       
        /// <summary>
        /// 开始加载
        /// </summary>
        /// <param name="RD"></param>
        public override void StartLoad(RenderData RD, bool reload = false)
        {
            isDispose = false;
            // A null RD keeps the previous _rd and starts no loading.
            if (RD != null){
                _rd = RD;
                _animCtrl.StartLoad(RD);
                _modelCtrl.StartLoad(RD);
            }
            // A fresh load resets the reload count; ReLoad passes true so its count survives.
            if (reload == false) {
                _reloadTime = 0;
            }
        }
        /// <summary>
        /// 重新加载
        /// </summary>
        /// <param name="loadtime">重新加载的次数</param>
        public override void ReLoad(int loadtime = 0)
        {
            // With loadtime 0 the first reload runs and later ones stop once _reloadTime exceeds
            // loadtime.
            if (_reloadTime > loadtime){
                return;
            }
            // With loadtime 2, counts 0, 1 and 2 pass, so three reloads run before the fourth call
            // stops.
            _reloadTime++;
            StartLoad(_rd,true);
        }

        /// <summary>
        /// 停在逻辑上或是加载失败上 tell true加载失败 false加载中不想改逻辑了（转模型或者部件时）
        /// </summary>
        public override void LogicStay(bool tell = true)
        {
            // True reports the failure to RenderShelter and leaves loading as is; false cancels
            // the animation and model loading instead.
            if (tell)
            {
                RenderShelter.Instance.LoadError(this);    
                return;
            }

            _animCtrl.Cancel();
            _modelCtrl.Cancel();
        }
        /// <summary>
        /// Hides or shows the whole role object, capsule and height marker included.
        /// </summary>
        public void SetActive(bool active) {
            gameObject.SetActive(active);
        }
        public void SetState(bool state) {
            _modelCtrl.SetState(state);
        }
        
    }

   
    /// <summary>
    /// Gives a TriggerRender's oneGameObject a 2-unit trigger sphere and a TriggerCtrlAdd that
    /// forwards enter events back here.
    /// </summary>
    public class TriggerCtrl
    {
        private TriggerRender _tr;
        private TriggerCtrlAdd _tc;
        private SphereCollider _tri;
        bool _active = true;
        public TriggerCtrl(TriggerRender tr)
        {
    
            _tr = tr;
            _tc=_tr.oneGameObject.AddComponent<TriggerCtrlAdd>();
            // Back-reference the MonoBehaviour uses to reach this controller.
            _tc._tc = this;
            _active = true;
            _tri = _tr.oneGameObject.AddComponent<SphereCollider>();
            _tri.center = Vector3.zero;
            _tri.radius = 2.0f;
            _tri.isTrigger = true;
            // Layer 2 is Unity's built-in Ignore Raycast layer.
            _tr.oneGameObject.layer = 2;

        }
        /// <summary>
        /// 触发的定位点
        /// </summary>
        public SphereCollider Tri
        {
            get { return _tri; }
            
        }
        /// <summary>
        /// 获取半径
        /// </summary>
        public float Radius
        {
            get{ return _tri.radius;}
            set{ _tri.radius = value;}
        }
        /// <summary>
        /// Checked both in TriggerCtrlAdd and in Trigger; while false, enter events are dropped.
        /// </summary>
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }
        /// <summary>
        /// 销毁
        /// </summary>
        public void Dispose()
        {

            // The components stay on the object; the collider is only disabled.
            Active = false;
            _tri.enabled = false;
        }
        /// <summary>
        /// 进入触发器执行的动作
        /// </summary>
        /// <param name="other"></param>
        public void Trigger(Collider other)
        {
            if (Active == true)
            {
                 var otheruid= (ulong)0;
                // The other collider's uid is the text after its first '_'; with no '_' IndexOf
                // gives -1, so the whole name is parsed, e.g. "42" gives 42. Names that fail to
                // parse are ignored.
                if (ulong.TryParse(other.name.Substring(other.name.IndexOf('_') + 1), out otheruid))
                {
                    // The Lua side gets this trigger's UID first, then the other object's.
                    LuaScriptMgr.Instance.CallLuaFunction("RoleShelter.TriggerRednerTrigger",_tr.UID, otheruid);
                }
                
            }
        }
        public void Update(float elapsedTime)
        {

        }
    }
    public class TriggerCtrlAdd : MonoBehaviour
    {
        /// <summary>
        /// Set by the TriggerCtrl constructor right after AddComponent.
        /// </summary>
        public TriggerCtrl _tc;
        void Update()
        {


        }
        /// <summary>
        /// 开始接触的时候
        /// </summary>
        /// <param name="other">other - The Collider you hit</param>
        public void OnTriggerEnter(Collider other)
        {
            // Unity calls this when another collider enters the trigger sphere on this object.
            if (_tc.Active == true)
            {

                _tc.Trigger(other);
            }
        }
    }


    /// <summary>
    /// Has two spheres: the trigger sphere on oneGameObject from TriggerCtrl and a separate
    /// non-trigger sphere, _sc, on gameObject.
    /// </summary>
    public class TriggerRender : BaseRender
    {
        private SphereCollider _sc;
        private ModelCtrl _modelCtrl;
        private TriggerCtrl _triggerCtrl;

        public TriggerRender(ulong uid):base(uid, "TR",RenderType.TriggerRender)
        {
            _modelCtrl = new ModelCtrl(this);
            _triggerCtrl = new TriggerCtrl(this);
            _sc = gameObject.AddComponent<SphereCollider>();
            _sc.radius = 2;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="elapsedTime"></param>
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
            _modelCtrl.Update(elapsedTime);
            _triggerCtrl.Update(elapsedTime);
        }
        public bool TriggerActive {
            get { return _triggerCtrl.Active; }
            set { _triggerCtrl.Active = value; }
        }
        /// <summary>
        /// 改变半径同时改变碰撞区域
        /// </summary>
        public override float Radius
        {
            get
            {
                return _triggerCtrl.Radius;
            }
            set
            {
                // Both spheres are kept at the same radius.
                _triggerCtrl.Radius = value;
                _sc.radius = value;
            }
        }

        public override float Height
        {
            get
            {
                // Height is the same value as Radius; setting either resizes both spheres.
                return _triggerCtrl.Radius;
            }
            set
            {
                _triggerCtrl.Radius = value;
                _sc.radius = value;
            }
        }
        /// <summary>
        /// 销毁
        /// </summary>
        public override void Dispose()
        {
            // Same teardown order as RoleRender: dispose, null, destroy the object, then flag
            // disposed.
            _modelCtrl.Dispose();
            _triggerCtrl.Dispose();
            _modelCtrl = null;
            _triggerCtrl = null;
            if(gameObject!=null)
                GameObject.DestroyImmediate(gameObject);
            isDispose = true;
        }
        public override void StartLoad(RenderData RD, bool reload = false)
        {
            isDispose = false;

            if (RD != null)
            {
                _rd = RD;
                // Only the model is loaded; there is no animation controller here.
                _modelCtrl.StartLoad(RD);
            }


            if (reload == false)
            {
                _reloadTime = 0;
            }
        }

        /// <summary>
        /// 重新加载
        /// </summary>
        /// <param name="loadtime">重新加载的尝试次数</param>
        public override void ReLoad(int loadtime = 0)
        {
            // Counts reloads the same way as RoleRender.ReLoad.
            if (_reloadTime > loadtime)
            {
                return;
            }
            _reloadTime++;
            StartLoad(_rd, true);
        }
        /// <summary>
        /// 停在逻辑上或是加载失败上 tell true加载失败 false加载中不想改逻辑了（转模型或者部件时）
        /// </summary>
        public override void LogicStay(bool tell = true)
        {

            if (tell)
            {
                RenderShelter.Instance.LoadError(this);
                return;

            }
            _modelCtrl.Cancel();

        }
        public override void OnFinishLoad()
        {
            // Finishes as soon as the model is done.
            if (_modelCtrl.Done == false ) return;

            base.OnFinishLoad();
            _isLoad = true;
        
        }
    }
}
