/*
 * Lazily created singleton that builds an on-screen joystick from a Resources prefab, configures
 * it with numbers returned by a Lua function, and forwards the joystick's drag, click and
 * press-down events to BGEditorControll. Init must run before the enabled property is read or set,
 * since both throw until then, and ListenKeyboard quietly does nothing before Init. Keyboard input
 * is not interpreted here but relayed to a Lua handler. Reset clears the joystick's state when it
 * exists and then always calls the Lua reset handler.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using LuaInterface;

public class BGEditorPlayerInput
{
    private static BGEditorPlayerInput _instance;
    /// <summary>
    /// Created on first access without any locking.
    /// </summary>
    public static BGEditorPlayerInput Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BGEditorPlayerInput();
            }
            return _instance;
        }
    }

    private bool _bInited = false;
    private GameObject _jsGO;
    private BGEditorJoyStick _joystickCom;
    private int m_isDoubleClick;
    private int m_lastDoubleClick;
    private float m_sendMoveTimeOffset;
    private float m_pressDownTime;

    /// <summary>
    /// Repeat calls return early, so one BGEditorPlayerInput creates at most one joystick.
    /// </summary>
    public void Init()
    {
        if (_bInited)
            return;

        InitJoystick();

        _bInited = true;
    }

    public bool enabled
    {
        get
        {
            if (!_bInited)
                throw new System.InvalidOperationException("Please access the property after initialized.");
            return _jsGO.activeSelf;
        }

        set
        {
            if (!_bInited)
                throw new System.InvalidOperationException("Please access the property after initialized.");
            _jsGO.SetActive(value);
        }
    }

    public void ListenKeyboard()
    {
        if (!_bInited)
            return;

        // anyKey stays true while a key is held, so the Lua handler is called every frame for as
        // long as any key is down, not only once per press.
        if (Input.anyKey || Input.anyKeyDown)
        {
            LuaScriptMgr.Instance.CallLuaFunction("BGEditorPlayerInputHandler.OnKeyboard");
        }
    }

    public void Reset()
    {
        // Reset may be called before Init; then only the Lua handler runs.
        if (null != _joystickCom)
        {
            _joystickCom.Reset();
        }

        LuaScriptMgr.Instance.CallLuaFunction("BGEditorPlayerInputHandler.Reset");
    }

    #region Joystick Config
    private void InitJoystick()
    {
        _jsGO = GameObject.Instantiate(Resources.Load("XG/UI/Module/JoyStick/JoyStick")) as GameObject;
        // If this canvas layer is not found, the joystick is left at the scene root with no
        // parent.
        GameObject target = GameObject.Find("URoot/Canvas/LowLayer");
        if ( null != target )
        {
            _jsGO.transform.SetParent(target.transform, false);
        }
        // AddComponent on an inactive object delays the new component's Awake and OnEnable until
        // SetActive(true) at the end, so it starts with the Lua parameters already assigned.
        _jsGO.SetActive(false);
        _joystickCom = _jsGO.AddComponent<BGEditorJoyStick>();

        _joystickCom.onDrag += OnDrag;
        _joystickCom.onClick += OnClick;
        _joystickCom.onPressDown += OnPressDown;
        _joystickCom.onPressUp += OnPressUp;
        _joystickCom.onDoubleClick += OnDoubleClick;

        // The first Lua return value must be a table of at least five numbers, in the order they
        // are assigned below; a shorter table throws on the array index.
        LuaTable tbl = LuaScriptMgr.Instance.CallLuaFunction("FormulaMgr.GetJoyStickParams")[0] as LuaTable;
        double[] tblArr = tbl.ToArray<double>();
        _joystickCom.bgWHScale = (float)tblArr[0];
        _joystickCom.thumbWHScale = (float)tblArr[1];
        _joystickCom.thumbRadiusScale = (float)tblArr[2];
        _joystickCom.minDragRadiusRatio = (float)tblArr[3];
        _joystickCom.doubleClickInterval = (float)tblArr[4];

        _jsGO.SetActive(true);
    }

    private void OnDrag(Vector3 dir)
    {
        BGEditorControll.Instance.Ondrag(dir);
    }
    private void OnClick(PointerEventData ped)
    {
        BGEditorControll.Instance.OnClick();
    }
    private void OnPressDown(PointerEventData ped)
    {
        BGEditorControll.Instance.OnPressDown();
    }
    private void OnPressUp(PointerEventData ped)
    {

    }
    private void OnDoubleClick(PointerEventData ped)
    {

    }
    #endregion
}
