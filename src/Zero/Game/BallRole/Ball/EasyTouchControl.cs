/*
 * Builds and owns the game's single on-screen joystick. Init asks ResManager to load a joystick
 * prefab. JoyStickLoadDone then creates the EasyTouch manager and an ETCJoystick under the scene's
 * Canvas, using the prefab's first two children, and marks the control as initialized. Dispose
 * undoes whichever stage was reached: after loading it removes the touch handlers and the joystick
 * object, and before loading it cancels the pending request. It releases the loaded resource in
 * both cases.
 */
using UnityEngine;
using UnityEngine.UI;
using Zero.ZeroEngine.Base;

namespace Zero.Game.BallRole.Ball
{
    public class EasyTouchControl
    {
        private EasyTouch _easyTouch;
        private ETCJoystick _joyStick;

        private GameObject _joystickGo;
        public EasyTouch easyTouch
        {
            get { return _easyTouch; }
        }

        public ETCJoystick JoyStick
        {
            get { return _joyStick; }
        }

        public GameObject JoyStickGo
        {
            get { return _joystickGo; }
        }

        private static EasyTouchControl _instance;

        private EasyTouchControl()
        {
        }

        public static EasyTouchControl Instance
        {
            get
            {
                // Created lazily on first access, with no locking.
                if (_instance == null)
                {
                    _instance = new EasyTouchControl();
                }

                return _instance;
            }
        }

        private bool _inited;

        private Sprite _background;
        private Sprite _thumbicon;

        private ResItem _joyItem;

        public void Init()
        {
            // _inited becomes true only after the load callback has run.
            if (_inited)
            {
                return;
            }

            _background = null;
            _thumbicon = null;
            ResManager.Instance.LoadRes("XG/UI/Module/JoyStick/JoyStick", JoyStickLoadDone);
        }

        private void JoyStickLoadDone(LoadResult lr)
        {
            // A load that returns no item builds nothing and leaves the control uninitialized.
            if (lr.item != null)
            {
                _joyItem = lr.item;
                GameObject joystickOri = lr.item.res as GameObject;

                // Sprites are read from the loaded prefab itself, child 0 as background and child
                // 1 as thumb, before any copy is made; Init nulls them so each load reads them
                // again.
                if (_background == null)
                {
                    _background = joystickOri.transform.GetChild(0).GetComponent<Image>().sprite;
                }
                if (_thumbicon == null)
                {
                    _thumbicon = joystickOri.transform.GetChild(1).GetComponent<Image>().sprite;
                }

                // All later changes are made to this copy, so the prefab held by _joyItem is not
                // modified.
                joystickOri = GameObject.Instantiate(joystickOri);

                // create EasyTouch Manager
                _easyTouch = new GameObject("EasyTouch").AddComponent<EasyTouch>();
                EasyTouch.SetIgnoreLayer(4);
                EasyTouch.On_TouchStart += TouchStart; //添加触屏事件
                EasyTouch.On_TouchDown += Touch;
                EasyTouch.On_TouchUp += TouchEnd;

                _joystickGo = joystickOri.transform.GetChild(0).gameObject;
                GameObject thumbGo = joystickOri.transform.GetChild(1).gameObject;

                _joystickGo.name = "JoyStickLayer";
                // The joystick goes under the first Canvas found in the scene, and the thumb keeps
                // its local layout under it because worldPositionStays is false.
                _joystickGo.transform.SetParent(Object.FindObjectOfType<Canvas>().transform);
                thumbGo.transform.SetParent(_joystickGo.transform, false);

                _joystickGo.AddComponent<CanvasGroup>();
                _joyStick = _joystickGo.AddComponent<ETCJoystick>();
                _joystickGo.GetComponent<ETCJoystick>().thumb = thumbGo.transform as RectTransform;

                _joystickGo.GetComponent<CanvasGroup>().hideFlags = HideFlags.HideInInspector;
                _joystickGo.GetComponent<CanvasRenderer>().hideFlags = HideFlags.HideInInspector;
                Object.DestroyImmediate(joystickOri); //临时摇杆销毁

                _inited = true;
                // The touch area comes from a fixed scene path; if that object is missing,
                // userArea is left unset.
                GameObject joystick = GameObject.Find("URoot/Canvas/NickLayer/JoyStickRect");
                if (joystick != null)
                {
                    _joyStick.userArea = joystick.GetComponent<RectTransform>();
                }

                _easyTouch.enable2FingersGesture = false;
                _easyTouch.autoSelect = false;
                _easyTouch.enableSimulation = false;

                _joystickGo.transform.SetSiblingIndex(1);
                _joyStick.enableKeySimulation = true;
                _joyStick.IsNoOffsetThumb = true;
                _joyStick.joystickType = ETCJoystick.JoystickType.Dynamic;
                _joyStick.joystickArea = ETCJoystick.JoystickArea.UserDefined;
                _joystickGo.transform.localScale = Vector3.one;
                _easyTouch.enableUIMode = false;
                _joyStick.activated = true;
                _joyStick.visible = false;
            }
        }

        private void TouchStart(Gesture gesture)
        {
        }

        private void Touch(Gesture gesture)
        {
        }

        private void TouchEnd(Gesture gesture)
        {
        }

        public void SetActive(bool isActive)
        {
            // Only valid after the load callback has run, because _joyStick is assigned there.
            _joyStick.activated = isActive;
        }


        public void Dispose()
        {
            // After a completed load, the handlers and the joystick are removed; before one, the
            // pending load request is cancelled instead.
            if (_inited)
            {
                EasyTouch.On_TouchStart -= TouchStart; //移除触屏事件
                EasyTouch.On_TouchDown -= Touch;
                EasyTouch.On_TouchUp -= TouchEnd;
                Object.DestroyImmediate(_joystickGo);
                _inited = false;
            }
            else
            {
                ResManager.Instance.CancelLoadRes("XG/UI/Module/JoyStick/JoyStick", JoyStickLoadDone);
            }

            if (_joyItem != null)
            {
                // The resource reference is released in either case and then cleared, so a second
                // Dispose does not release it again.
                _joyItem.ReleaseRef();
                _joyItem = null;
            }
        }
    }
}
