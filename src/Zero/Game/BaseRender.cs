/*
 * Base class for a rendered object. The constructor builds a root GameObject, named name plus uid
 * and parented under RenderShelter.Instance.Final, with a child called One whose scale SetVisible
 * uses to hide content. It keeps a layer that is pushed to the whole hierarchy when it changes and
 * again in OnFinishLoad, and it caches position. Each Update measures how many screen pixels one
 * world unit spans at that position. Loading, reloading, staying and disposal are virtual hooks
 * that only log an error here, so subclasses override them.
 */
using UnityEngine;
using Zero;
using Zero.ZeroEngine.Base;

namespace Zero.Game
{
    public class BaseRender
    {
		public int mgr = 0;	//对象所在的MGR

        private RenderType _renderType = RenderType.BaseRender;
        private ulong _uid;
        private string _name;

        private GameObject _gameObject = null;
        private GameObject _oneGameObject = null;

        public bool isDispose = false;

        public bool _isLoad = false;
        public RenderData _rd;

        public int _reloadTime = 0;
        public bool _canClear = true;

        private float _oneScale = 1.0f;

        public BaseRender(ulong uid, string name = "BR", RenderType renderType = RenderType.BaseRender)
        {
            _uid = uid;

            // For example, name BR and uid 42 give BR42, which is used for both the GameObject and
            // ObName.
            name = name + uid;

            _gameObject = new GameObject(name);
            _gameObject.transform.parent = RenderShelter.Instance.Final.transform;
            _gameObject.transform.position = Vector3.zero;
            _gameObject.transform.localScale = Vector3.one;
            _gameObject.transform.localRotation = new Quaternion(0.0f, 180.0f, 0.0f, 0.0f);

            _oneGameObject = new GameObject("One");
            _oneGameObject.transform.parent = _gameObject.transform;
            _oneGameObject.transform.localPosition = Vector3.zero;
            _oneGameObject.transform.localScale = Vector3.one;
            _oneGameObject.transform.localRotation = Quaternion.identity;

            _name = name;

            // A uid of 0 always produces a DummyRender, whatever renderType was passed.
            if (_uid != 0)
            {
                _renderType = renderType;
            }
            else
            {
                _renderType = RenderType.DummyRender;
            }
        }

		public virtual float Radius
        {
            // These are fixed defaults, and the setter ignores its value, so only overrides can
            // change them.
            get { return 0.5f; }
            set { }
        }

		public virtual float Height
        {
            get { return 2.0f; }
            set { }
        }

        public float oneScale
        {
            get { return _oneScale; }
        }

        public RenderType RenderType
        {
            get { return _renderType; }
        }

        public ulong UID
        {
            get { return _uid; }
        }

        public string ObName
        {
            get { return _name; }

            set
            {
                _name = value; _gameObject.name = _name;
            }
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public GameObject oneGameObject
        {
            get { return _oneGameObject; }
        }

        private bool _visible = true;//为了 隐藏model的渲染物体
        public bool Visible
        {
            get { return _visible; }
        }

        public void SetVisible(bool value)
        {
            // Hiding scales One to zero instead of deactivating it, so the root and its components
            // stay active and positioned.
            _visible = value;
            if (value == true)
            {
                oneGameObject.transform.localScale = Vector3.one;
            }
            else
            {
                oneGameObject.transform.localScale = Vector3.zero;
            }

        }

        private int _layer;  // Layer变化时候要应用到所有游戏对象    
        public int Layer
        {
            get
            {
                return _layer;
            }
            set
            {
                // Applied only when the value changes. Because _layer starts at 0, setting Layer
                // to 0 first does nothing, and children added later are covered by OnFinishLoad.
                if (_layer != value)
                {
                    _layer = value;
                    ApllyChildrenLayer(_layer);
                }
            }
        }

        //图层更改时需要处理在该层下的 子游戏对象 
        private void ApllyChildrenLayer(int layer)
        {
            if (null != gameObject)
            {
                gameObject.layer = layer;
                // The true argument includes inactive children, and the result also holds the
                // root's own transform.
                Transform[] Child = gameObject.GetComponentsInChildren<Transform>(true);
                foreach (Transform go in Child)
                {
                    go.gameObject.layer = layer;
                }
            }
        }
        private Vector3 _pos = Vector3.zero;
        public Vector3 Pos
        {
            get
            {
                // Unity's bool test is false for a destroyed object, so the last cached value is
                // returned in that case.
                if (gameObject)
                {
                    _pos = gameObject.transform.position;
                }
                return _pos;
            }

            set
            {
                _pos = value;
                if (gameObject)
                {
                    gameObject.transform.position = value;
                }
            }
        }

        public virtual void Update(float elapsedTime)
        {
            if (Camera.main != null)
            {
                // Example: if Pos projects to screen y 300 and Pos+up projects to y 340, oneScale
                // is 40 pixels per world unit.
                _oneScale = (Camera.main.WorldToScreenPoint(Pos) - Camera.main.WorldToScreenPoint(Pos + Vector3.up)).magnitude;
            }
            else
            {
                _oneScale = 1.0f;
            }
        }

        public virtual Transform getMount(int mount_type)
        {
            // Both mount lookups return the root transform here whatever their argument, and
            // subclasses can map them to other nodes.
            return gameObject.transform;
        }

        public virtual Transform getMount(string name)
        {
            return gameObject.transform;
        }

        public virtual void Dispose()
        {
            XLogger.Error("BaseRender.Dispose() 没有被override");
        }

        public virtual void StartLoad(RenderData RD, bool reload = false)
        {
            XLogger.Error("BaseRender.StartLoad(RenderData) 没有被override");
        }

        public virtual void ReLoad(int loadtime = 0)
        {
            XLogger.Error("BaseRender.ReLoad() 没有被override");
        }

        public virtual void LogicStay(bool tell = true)
        {
            XLogger.Error("BaseRender.LogicStay() 没有被override");
        }

        public virtual void OnFinishLoad()
        {
            // Re-applies the layer so that objects created by loading match the renderer's layer.
            ApllyChildrenLayer(_layer);
        }
    }
}
