// Stand-in for the UnityEngine.EventSystems event data (engine not available): BaseEventData,
// PointerEventData and RaycastResult, plain state that the EventSystem or a test fills in.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored here, while Unity keeps it for the event data's
        /// input module and selection accessors.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        GameObject hit;
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingOrder;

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
            useDragThreshold = true;
            dragging = false;
            button = InputButton.Left;
        }

        public GameObject pointerEnter { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public bool eligibleForClick { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public bool useDragThreshold { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; }

        public GameObject pointerPress { get; set; }

        public Camera pressEventCamera { get { return pointerPressRaycast.module != null ? pointerPressRaycast.module.eventCamera : null; } }

        public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }

        // Whether the button was held at the last EventSystem update (press and release detection).
        internal bool wasPressed;
    }
}
