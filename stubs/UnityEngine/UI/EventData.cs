// Stand-in for the UnityEngine.EventSystems event data (engine not available): BaseEventData,
// PointerEventData and RaycastResult, plain state that the EventSystem or a test fills in.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        readonly EventSystem system;
        bool isUsed;

        public BaseEventData(EventSystem eventSystem) { system = eventSystem; }

        public virtual bool used { get { return isUsed; } }
        public virtual void Use() { isUsed = true; }
        public virtual void Reset() { isUsed = false; }

    }

    public struct RaycastResult
    {
        GameObject hit;
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector2 screenPosition;

        public GameObject gameObject { get { return hit; } set { hit = value; } }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            eligibleForClick = false;
            pointerId = -1;
            position = Vector2.zero;
            delta = Vector2.zero;
            pressPosition = Vector2.zero;
            clickTime = 0f;
            clickCount = 0;
            scrollDelta = Vector2.zero;
            useDragThreshold = true;
            dragging = false;
            button = InputButton.Left;
        }

        public GameObject pointerEnter { get; set; }
        public GameObject lastPress { get; private set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public List<GameObject> hovered = new List<GameObject>();
        public bool eligibleForClick { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public float clickTime { get; set; }
        public int clickCount { get; set; }
        public Vector2 scrollDelta { get; set; }
        public bool useDragThreshold { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; }

        GameObject press;
        public GameObject pointerPress
        {
            get { return press; }
            set
            {
                if (press == value) return;
                lastPress = press;
                press = value;
            }
        }

        public Camera pressEventCamera { get { return pointerPressRaycast.module != null ? pointerPressRaycast.module.eventCamera : null; } }

        public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }

        // Whether the button was held at the last EventSystem update (press and release detection).
        internal bool wasPressed;
    }
}
