/*
 * Runs a floating on-screen joystick for a single pointer. Its background sits far off screen
 * until a press, which moves the whole joystick to the touch point. Dragging moves the thumb,
 * clamped to a scaled radius, and raises onDrag with the thumb offset mapped onto the XZ plane,
 * with a length of at most 1. A release hides the joystick again and reports either a click or a
 * double click, based on the time since the previous release. Sizes are the fixed original
 * dimensions times the public scale fields, applied once in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BGEditorJoyStick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public static readonly float bgOrgWH = 225;        //原始UI宽高
    public static readonly float thumbOrgWH = 120;      //原始滑块宽高
    public static readonly float thumbRadius = 142.5f;     //原始滑块移动限制半径

    public delegate void DragHandler(Vector3 dir);
    public event DragHandler onDrag;

    public delegate void UIEventHandler(PointerEventData ped);
    public event UIEventHandler onPressDown;
    public event UIEventHandler onPressUp;
    public event UIEventHandler onClick;
    public event UIEventHandler onDoubleClick;

    public float bgWHScale;         //以原始宽高的倍数进行缩放
    public float thumbWHScale;       //以原始宽高的倍数进行缩放
    public float thumbRadiusScale;      //以原始滑块移动半径的倍数进行缩放
    public float minDragRadiusRatio;     //拖动到半径的该比例后才进行拖动处理
    public float doubleClickInterval;      //间隔小于该值时认为双点

    private GameObject _joystickGO;
    private RectTransform _bgRTF = null;
    private Vector3 _bgOrgLPos = Vector3.zero;
    private RectTransform _thumbTF = null;
    private float _thumbRadius;
    private float _sqrRadius;

    private Vector3 _dir = Vector3.zero;

    private bool _dragging;      //防止点击到拖动造成BPGamePanel停止响应逻辑输入的问题
    /// <summary>
    /// int.MinValue marks that no pointer currently holds the joystick.
    /// </summary>
    private int _pointerID = _InvalidPointerID;
    private static readonly string _JoystickBGPath = "bg";   //摇杆背景路径
    private static readonly string _ThumbTFPath = "bg/thumb";     //摇杆滑块路径
    private static readonly Vector3 _InvisibleLPos = new Vector3(100000, 0, 0);    //不可见位置
    private static readonly int _InvalidPointerID = int.MinValue;
    private Vector2 _pointerPos = _InvalidPointerPos;
    private static readonly Vector2 _InvalidPointerPos = new Vector2(float.MinValue, float.MinValue);
    private float _timeForCheckDoubleClick = 0.0f;
    private float _lastPointerDownTime = 0.0f;
    private float _noRespClickDuration = 1.0f;  //BPGamePanel上小于该时长的操作不做响应

    void Awake()
    {
        _joystickGO = this.gameObject;

        // This requires a Canvas on the same object; its sorting is overridden to order -5.
        Canvas can = _joystickGO.GetComponent<Canvas>();
        can.overrideSorting = true;
        can.sortingOrder = -5;

        _bgRTF = _joystickGO.transform.Find(_JoystickBGPath).GetComponent<RectTransform>();
        _thumbTF = _joystickGO.transform.Find(_ThumbTFPath).GetComponent<RectTransform>();

        // For example, bgWHScale 2 gives a 450 by 450 background. The scale fields are read only
        // here, so later changes do not resize anything.
        _bgRTF.sizeDelta = new Vector2(bgOrgWH * bgWHScale, bgOrgWH * bgWHScale);
        _thumbTF.sizeDelta = new Vector2(thumbOrgWH * thumbWHScale, thumbOrgWH * thumbWHScale);

        _thumbRadius = thumbRadius * thumbRadiusScale;
        // The squared radius is cached so the drag check can compare squared lengths without a
        // square root.
        _sqrRadius = _thumbRadius * _thumbRadius;

        _bgOrgLPos = _bgRTF.localPosition;
        _bgRTF.localPosition = _InvisibleLPos;
        _thumbTF.localPosition = Vector3.zero;
    }

    public void Reset()
    {
        _pointerID = _InvalidPointerID;
        _pointerPos = _InvalidPointerPos;
        _bgRTF.localPosition = _InvisibleLPos;
        _dir = Vector3.zero;

        _timeForCheckDoubleClick = 0.0f;
        _lastPointerDownTime = 0.0f;
    }

    public void OnPointerDown(PointerEventData ped)
    {
        // A second press while one pointer is held is ignored, so only the first pointer drives
        // the joystick.
        if (_InvalidPointerID != _pointerID) return;
        _lastPointerDownTime = Time.time;

        _pointerID = ped.pointerId;
        _pointerPos = ped.position;

        _bgRTF.localPosition = _bgOrgLPos;
        _thumbTF.localPosition = Vector3.zero;
        // The whole joystick jumps to the press point, which makes the thumb's local offset
        // measure the drag from where the finger landed.
        _joystickGO.transform.position = GetJoystickTouchPos();
        _dragging = false;

        if (null != onPressDown) onPressDown(ped);
    }

    public void OnPointerUp(PointerEventData ped)
    {
        if (ped.pointerId != _pointerID) return;
        _pointerID = _InvalidPointerID;
        _pointerPos = _InvalidPointerPos;
        _bgRTF.localPosition = _InvisibleLPos;

        if (null != onPressUp) onPressUp(ped);

        //双击判定
        if (0 != _timeForCheckDoubleClick && (Time.time - _timeForCheckDoubleClick) < doubleClickInterval)
        {
            if (null != onDoubleClick) onDoubleClick(ped);
            _timeForCheckDoubleClick = 0;
        }
        else
        {
            if (CheckOnClick(ped.dragging) && null != onClick) onClick(ped);      //防止点击到拖动造成BPGamePanel停止响应逻辑输入的问题

            // Each release that is not a double click starts the double-click window, whether or
            // not a click was reported.
            _timeForCheckDoubleClick = Time.time;
        }
    }

    public void OnDrag(PointerEventData ped)
    {
        if (ped.pointerId != _pointerID) return;
        _pointerPos = ped.position;

        //防止点击到拖动造成BPGamePanel停止响应逻辑输入的问题
        Vector3 offsetV3 = _joystickGO.transform.InverseTransformPoint(GetJoystickTouchPos());
        // Movement inside the dead zone of minDragRadiusRatio times the radius is ignored. Once it
        // is exceeded, dragging stays on until the next press.
        if (!_dragging)
        {
            if (offsetV3.magnitude > minDragRadiusRatio * _thumbRadius)
                _dragging = true;
            else
                return;
        }

        _thumbTF.position = GetJoystickTouchPos();
        Vector3 transV3 = _thumbTF.localPosition;

        if (transV3.sqrMagnitude > _sqrRadius)
        {
            // Past the radius, the thumb is pulled back onto the circle in the same direction.
            _thumbTF.localPosition = _thumbTF.localPosition.normalized * _thumbRadius;
        }

        // With a radius of 142.5, a thumb at (142.5, 0) gives (1, 0) and a direction of (1, 0, 0).
        Vector2 normalizedTouchPos = _thumbTF.localPosition / _thumbRadius;

        _dir = new Vector3(normalizedTouchPos.x, 0.0f, normalizedTouchPos.y);
        if (null != onDrag) onDrag(_dir);
    }

    private Vector3 GetJoystickTouchPos()
    {
        Vector3 joystickTouchPos = Vector3.zero;

        // The code prefers the touch whose position exactly equals the stored pointer position,
        // then falls back to the first touch. With no touches it uses the mouse.
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; ++i)
            {
                Touch touch = touches[i];
                //For muliTouch
                if (touch.position == _pointerPos)
                    joystickTouchPos = new Vector3(touch.position.x, touch.position.y, 0.0f);
            }
            if (Vector3.zero == joystickTouchPos)
            {
                Touch touch = touches[0];
                joystickTouchPos = new Vector3(touch.position.x, touch.position.y, 0.0f);
            }
        }
        else
        {
            joystickTouchPos = Input.mousePosition;
        }

        Vector2 localPos = Vector2.zero;
        // The screen point becomes canvas-local and then world space, so the result can be
        // assigned directly to a UI transform's position.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GameGlobal.uiCanvasRT, joystickTouchPos, GameGlobal.uiCanvas.worldCamera, out localPos);
        joystickTouchPos = GameGlobal.uiCanvasRT.TransformPoint(localPos);

        return joystickTouchPos;
    }

    private bool CheckOnClick(bool pedDragging)
    {
        // A release counts as a click if Unity did not flag a drag, or if the dead zone was never
        // passed and the press lasted under one second.
        if (!pedDragging || (!_dragging && (Time.time - _lastPointerDownTime) < _noRespClickDuration))
            return true;
        return false;
    }
}
