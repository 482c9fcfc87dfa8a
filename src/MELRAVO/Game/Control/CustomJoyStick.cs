/*
 * A floating on-screen joystick that appears where a press lands, follows one pointer at a time
 * and reports a direction while dragged. OnPointerDown claims the pointer and places the joystick,
 * OnDrag moves the thumb and raises onDrag, and OnPointerUp frees the pointer, hides the
 * background and decides whether a click happened. The three handlers share the stored pointer id
 * and position. GetJoystickTouchPos turns the current touch or mouse position into a world point
 * on the UI canvas.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace MELRAVO.Game.Control
{
    public class CustomJoyStick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        public static readonly float bgOrgWH = 225;
        public static readonly float thumbOrgWH = 120;
        public static readonly float thumbRadius = 142.5f;

        private static readonly string _JoystickBGPath = "bg";
        private static readonly string _ThumbTFPath = "bg/thumb";
        private static readonly Vector3 _InvisibleLPos = new Vector3(100000, 0, 0);
        /// <summary>
        /// Means no pointer owns the joystick; only the pointer that pressed first is served until
        /// it is released.
        /// </summary>
        private static readonly int _InvalidPointerID = int.MinValue;
        private static readonly Vector2 _InvalidPointerPos = new Vector2(float.MinValue, float.MinValue);

        /// <summary>
        /// A value of 2 drags the whole joystick along once the thumb passes its rim; any other
        /// value only clamps the thumb.
        /// </summary>
        public int isDraggable = 1;

        private Vector3 _bgOrgLPos = Vector3.zero;
        GameObject _joystickGO;
        RectTransform _bgRTF;
        RectTransform _thumbTF;
        float _thumbRadius;
        float _sqrRadius;
        Vector3 _dir = Vector3.zero;
        int _pointerID = _InvalidPointerID;
        Vector2 _pointerPos = _InvalidPointerPos;

        private float _noRespClickDuration = 1.0f;
        private bool _dragging;
        private float _lastPointUpTime;
        private float _lastPointerDownTime;

        public float bgWHScale;
        public float thumbWHScale;
        public float thumbRadiusScale;
        public float minDragRadiusRatio;
        public float doubleClickInterval;

        public delegate void DragHandler(Vector3 dir);

        public delegate void UIEventHandler(PointerEventData ped);

        public event DragHandler onDrag;
        public event UIEventHandler onPressDown;
        public event UIEventHandler onPressUp;
        public event UIEventHandler onClick;
        public event UIEventHandler onDoubleClick;

        /// <summary>
        /// Needs a Canvas on this object and children at bg and bg/thumb. The scale fields must be
        /// set before this runs, because sizes and radius are computed only here: with
        /// thumbRadiusScale 1, the radius is 142.5.
        /// </summary>
        void Awake()
        {
            _joystickGO = gameObject;
            Canvas cs = _joystickGO.GetComponent<Canvas>();
            cs.overrideSorting = true;
            cs.sortingOrder = -5;
            _bgRTF = _joystickGO.transform.Find(_JoystickBGPath).GetComponent<RectTransform>();
            _thumbTF = _joystickGO.transform.Find(_ThumbTFPath).GetComponent<RectTransform>();
            _bgRTF.sizeDelta = new Vector2(bgOrgWH * bgWHScale, bgOrgWH * bgWHScale);
            _thumbTF.sizeDelta = new Vector2(thumbOrgWH * thumbWHScale, thumbOrgWH * thumbWHScale);
            _thumbRadius = thumbRadius * thumbRadiusScale;
            _sqrRadius = _thumbRadius * _thumbRadius;

            _bgOrgLPos = _bgRTF.localPosition;
            // 初始化成不可见
            _bgRTF.localPosition = _InvisibleLPos;
            _thumbTF.localPosition = Vector3.zero;
        }

        public void Reset()
        {
            _pointerID = _InvalidPointerID;
            _pointerPos = _InvalidPointerPos;
            _bgRTF.localPosition = _InvisibleLPos;
            _dir = Vector3.zero;
            _lastPointUpTime = 0;
            _lastPointerDownTime = 0;
        }

        public void OnPointerDown(PointerEventData ped)
        {
            if (_InvalidPointerID != _pointerID)
            {
                return;
            }

            _lastPointerDownTime = Time.time;
            _pointerID = ped.pointerId;
            _pointerPos = ped.position;
            // Shows the background at its original offset, then moves the whole joystick under the
            // touch point.
            _bgRTF.localPosition = _bgOrgLPos;
            _thumbTF.localPosition = Vector3.zero;
            _joystickGO.transform.position = GetJoystickTouchPos();
            _dragging = false;

            // A press within doubleClickInterval of the last release fires onDoubleClick instead of
            // onPressDown. The matching release still fires onPressUp.
            if (null != onDoubleClick && Time.time - _lastPointUpTime < doubleClickInterval)
            {
                onDoubleClick(ped);
                return;
            }

            if (null != onPressDown)
            {
                onPressDown(ped);
            }
        }

        public void OnPointerUp(PointerEventData ped)
        {
            if (ped.pointerId != _pointerID)
            {
                return;
            }

            // The pointer is freed before the callbacks run, so a handler already sees the
            // joystick ready for a new press.
            _lastPointUpTime = Time.time;
            _pointerID = _InvalidPointerID;
            _pointerPos = _InvalidPointerPos;
            _bgRTF.localPosition = _InvisibleLPos;

            if (null != onPressUp)
            {
                onPressUp(ped);
            }

            if (CheckOnClick(ped.dragging) && null != onClick)
            {
                onClick(ped);
            }
        }

        public void OnDrag(PointerEventData ped)
        {
            if (ped.pointerId != _pointerID)
            {
                return;
            }

            _pointerPos = ped.position;
            Vector3 localTouchPos = _joystickGO.transform.InverseTransformPoint(GetJoystickTouchPos());
            // This is a dead zone: with minDragRadiusRatio 0.2 and radius 142.5, the touch must be
            // more than 28.5 units from the centre before the thumb moves or onDrag fires.
            if (!_dragging)
            {
                if (localTouchPos.magnitude > minDragRadiusRatio * _thumbRadius)
                {
                    _dragging = true;
                }
                else
                {
                    return;
                }
            }
            _thumbTF.position = GetJoystickTouchPos();
            if (_thumbTF.localPosition.sqrMagnitude > _sqrRadius)
            {
                if (isDraggable == 2)
                {
                    // The overshoot is taken from the unclamped thumb position, so this must come
                    // before the clamp. A thumb at local (285, 0) with radius 142.5 shifts the
                    // joystick by (142.5, 0) in its own space.
                    _joystickGO.transform.position = _joystickGO.transform.TransformPoint(_thumbTF.localPosition - _thumbTF.localPosition.normalized * _thumbRadius);
                    _thumbTF.localPosition = _thumbTF.localPosition.normalized * _thumbRadius;
                }
                else
                {
                    _thumbTF.localPosition = _thumbTF.localPosition.normalized * _thumbRadius;
                }

            }
            // Dividing by the radius keeps the magnitude at most 1. Screen y maps to z, so a thumb
            // at (0, 142.5) gives (0, 0, 1).
            Vector3 norVec = _thumbTF.localPosition / _thumbRadius;
            _dir = new Vector3(norVec.x, 0, norVec.y);
            if (null != onDrag)
            {
                onDrag(_dir);
            }
        }

        Vector3 GetJoystickTouchPos()
        {
            Vector3 touchPos = Vector3.zero;
            // With touches present, it uses the touch that matches the stored pointer position and
            // falls back to the first touch when none matches; otherwise it uses the mouse.
            if (Input.touchCount > 0)
            {
                Touch[] touches = Input.touches;
                for (int i = 0; i < touches.Length; i++)
                {
                    Touch t = touches[i];
                    if (t.position == _pointerPos)
                    {
                        touchPos = new Vector3(t.position.x, t.position.y, 0f);
                    }
                }
                if (Vector3.zero == touchPos)
                {
                    Touch t = touches[0];
                    touchPos = new Vector3(t.position.x, t.position.y, 0f);
                }
            }
            else
            {
                touchPos = Input.mousePosition;
            }

            Vector2 loclalPos = Vector2.zero;

            // Projects the screen point through the UI canvas camera into canvas space and back to
            // world space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GameGlobal.uiCanvasRT, touchPos, GameGlobal.uiCanvas.worldCamera, out loclalPos);
            touchPos = GameGlobal.uiCanvasRT.TransformPoint(loclalPos);

            return touchPos;
        }

        private bool CheckOnClick(bool pedDragging)
        {
            // A release is a click if the event system saw no drag, or if the joystick never left
            // its dead zone and the press was shorter than one second. Pressed at 3.0 and released
            // at 3.5 clicks; released at 4.2 does not.
            if (!pedDragging || (!_dragging && Time.time - _lastPointerDownTime < _noRespClickDuration))
            {
                return true;
            }

            return false;
        }
    }
}
