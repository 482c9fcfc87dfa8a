/*
 * Lazily created singleton that builds an on-screen joystick and forwards its drag, click, press
 * and double-click events, plus any keyboard activity, to Lua handler functions by name. Init must
 * run first. It instantiates the joystick prefab, parents it under the low canvas layer when that
 * layer exists, and reads five tuning values from a Lua table. Only after that does it set the
 * flag that the other members check. Before Init, the enabled property throws and ListenKeyboard
 * does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MELRAVO.Game.Map;

namespace MELRAVO.Game.Control
{
	public class MainPlayerInput
	{
		public static MainPlayerInput Instance {
			get {
				if (_instance == null) {
					_instance = new MainPlayerInput();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Repeated calls return at once, so the joystick object is created at most once.
		/// </summary>
		public void Init() {
			if (_bInited) return;
            InitJoystick();
            _bInited = true;
		}

		public bool enabled {
			get {
				if (!_bInited) {
					throw new System.InvalidOperationException("Please access the property after initialized.");
				}
				return _jsGO.activeSelf;
			}
			set {
				if (!_bInited) {
					throw new System.InvalidOperationException("Please access the property after initialized.");
				}
				_jsGO.SetActive(value);
			}
		}

		/// <summary>
		/// No key data is passed, and the Lua handler is called once for each call made while any
		/// key is held or has just been pressed.
		/// </summary>
		public void ListenKeyboard() {
			if (!_bInited) return;
			if (Input.anyKey || Input.anyKeyDown) {
				LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.OnKeyboard");
			}
		}

        /// <summary>
        /// The int flag is handed unchanged to the joystick component; before Init there is no
        /// component and the call is ignored.
        /// </summary>
        public void SetCustomJosStickDraggable(int isDraggable) {
            if (null == _joystickCom) return;
            _joystickCom.isDraggable = isDraggable;
        }

        public void Reset() {
            if (null != _joystickCom) { _joystickCom.Reset(); }
            LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.Reset");
		}

        private void InitJoystick() {
            _jsGO = PreloadReses.Instance.InstRes<GameObject>(PreloadResType.JoyStick);
            // If this path is not found, the joystick is left unparented instead of sitting under
            // the canvas.
            GameObject canvasLowLayerObj = GameObject.Find("URoot/Canvas/LowLayer");
            if (null != canvasLowLayerObj) {
                _jsGO.transform.SetParent(canvasLowLayerObj.transform, false);
            }
            // The object stays inactive while the component is added, subscribed and tuned, and it
            // is activated only at the end.
            _jsGO.SetActive(false);
            _joystickCom = _jsGO.AddComponent<CustomJoyStick>();
            _joystickCom.onDrag += OnDrag;
            _joystickCom.onClick += OnClick;
            _joystickCom.onPressDown += OnPressDown;
            _joystickCom.onPressUp += OnPressUp;
            _joystickCom.onDoubleClick += OnDoubleClick;
            // The first return value must be a Lua table of at least five numbers, in this order:
            // background size scale, thumb size scale, thumb radius scale, minimum drag radius
            // ratio and double-click interval. They arrive as doubles and are narrowed to float.
            var tab = LuaScriptMgr.Instance.CallLuaFunction("FormulaMgr.GetJoyStickParams")[0] as LuaInterface.LuaTable;
            double[] vals = tab.ToArray<double>();
            _joystickCom.bgWHScale = (float)vals[0];
            _joystickCom.thumbWHScale = (float)vals[1];
            _joystickCom.thumbRadiusScale = (float)vals[2];
            _joystickCom.minDragRadiusRatio = (float)vals[3];
            _joystickCom.doubleClickInterval = (float)vals[4];
            _jsGO.SetActive(true);
        }

        /// <summary>
        /// Only the drag direction crosses to Lua; the other handlers drop the pointer event data.
        /// </summary>
        private void OnDrag(Vector3 dir) {
            LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.OnDrag", dir);
        }

        private void OnClick(PointerEventData ped) {
            LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.OnClick");
        }

        private void OnPressDown(PointerEventData ped) {
            LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.OnPressDown");
        }

        private void OnPressUp(PointerEventData ped) {
            LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.OnPressUp");
        }

        private void OnDoubleClick(PointerEventData ped) {
            LuaScriptMgr.Instance.CallLuaFunction("MainPlayerInputHandler.OnDoubleClick");
        }

        private static MainPlayerInput _instance = null;

		private bool _bInited = false;
		private GameObject _jsGO = null;
		private CustomJoyStick _joystickCom = null;
	}
}
