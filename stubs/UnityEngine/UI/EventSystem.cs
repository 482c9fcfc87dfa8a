// Stand-in for UnityEngine.EventSystems.EventSystem and BaseRaycaster (engine not available): selection,
// raycasts through the active raycasters, and a pointer processor that turns the Input state (mouse
// and touches) into enter/exit, down/up/click and drag events each frame, as the standalone input
// module does. A test or the host may also drive a pointer with ProcessPointer directly.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
        internal static readonly List<BaseRaycaster> active = new List<BaseRaycaster>();

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
        public abstract Camera eventCamera { get; }

        protected override void OnEnable() { base.OnEnable(); if (!active.Contains(this)) active.Add(this); }
        protected override void OnDisable() { active.Remove(this); base.OnDisable(); }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        public static EventSystem current
        {
            get { return systems.Count > 0 ? systems[0] : null; }
            // A system that is not in the enabled list is put at the front here as well; Unity
            // logs an error for it instead and leaves current unchanged.
            set { if (value == null) return; systems.Remove(value); systems.Insert(0, value); }
        }

        /// <summary>
        /// The default here is 5 pixels; Unity's EventSystem defaults to 10.
        /// </summary>
        public int pixelDragThreshold = 5;
        GameObject selected;
        bool selecting;
        Dictionary<int, PointerEventData> pointers = new Dictionary<int, PointerEventData>();
        HashSet<int> inputTouches = new HashSet<int>();
        Vector2 lastMouse;
        bool lastMouseDown, mouseSeen;

        public GameObject currentSelectedGameObject { get { return selected; } }

        internal override void OnCloned() { base.OnCloned(); selected = null; selecting = false; pointers = new Dictionary<int, PointerEventData>(); inputTouches = new HashSet<int>(); mouseSeen = false; }

        protected override void OnEnable() { base.OnEnable(); if (!systems.Contains(this)) systems.Add(this); }
        protected override void OnDisable() { systems.Remove(this); base.OnDisable(); }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selecting) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
            selecting = true;
            if (selected != this.selected)
            {
                ExecuteEvents.Execute(this.selected, pointer, ExecuteEvents.deselectHandler);
                this.selected = selected;
                ExecuteEvents.Execute(this.selected, pointer, ExecuteEvents.selectHandler);
            }
            selecting = false;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var r in BaseRaycaster.active.ToArray())
                if (r != null && r.IsActive()) r.Raycast(eventData, raycastResults);
            // Unity also orders hits by the raycasters' camera depth and by sorting layer before
            // sorting order; this sort uses sorting order, depth, distance and index only.
            raycastResults.Sort((a, b) =>
            {
                if (a.sortingOrder != b.sortingOrder) return b.sortingOrder.CompareTo(a.sortingOrder);
                if (a.depth != b.depth) return b.depth.CompareTo(a.depth);
                if (a.distance != b.distance) return a.distance.CompareTo(b.distance);
                return a.index.CompareTo(b.index);
            });
        }

        // Touches (by fingerId) while there are any, else the mouse (pointer -1, left button); the mouse
        // only when its position or button changed, so pointers driven through ProcessPointer stay put.
        protected virtual void Update()
        {
            if (current != this) return;
            var seen = new HashSet<int>();
            foreach (var t in Input.touches)
            {
                seen.Add(t.fingerId);
                inputTouches.Add(t.fingerId);
                bool held = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
                ProcessPointer(t.fingerId, t.position, held);
                if (!held) { RemovePointer(t.fingerId); inputTouches.Remove(t.fingerId); }
            }
            foreach (var id in new List<int>(inputTouches))
            {
                if (seen.Contains(id)) continue;
                inputTouches.Remove(id);
                if (!pointers.ContainsKey(id)) continue;
                ProcessPointer(id, pointers[id].position, false);
                RemovePointer(id);
            }
            if (seen.Count == 0)
            {
                Vector2 mouse = Input.mousePosition;
                // Only the left button is read, and an unchanged mouse is skipped; Unity's
                // standalone input module processes the left, right and middle buttons every frame
                // and also sends scroll events.
                bool down = Input.GetMouseButton(0);
                if (!mouseSeen || mouse != lastMouse || down != lastMouseDown) ProcessPointer(-1, mouse, down);
                mouseSeen = true; lastMouse = mouse; lastMouseDown = down;
            }
        }

        void RemovePointer(int pointerId)
        {
            PointerEventData data;
            if (!pointers.TryGetValue(pointerId, out data)) return;
            HandleEnterExit(data, null);
            pointers.Remove(pointerId);
        }

        // One update of a pointer: hover (enter/exit), press, drag and release with click.
        // Pointer ids: -1 left mouse button, -2 right, -3 middle, 0 and up touches.
        public PointerEventData ProcessPointer(int pointerId, Vector2 position, bool pressed)
        {
            PointerEventData data;
            bool isNew = !pointers.TryGetValue(pointerId, out data);
            if (isNew)
            {
                data = new PointerEventData(this) { pointerId = pointerId, position = position };
                data.button = pointerId == -2 ? PointerEventData.InputButton.Right : pointerId == -3 ? PointerEventData.InputButton.Middle : PointerEventData.InputButton.Left;
                pointers[pointerId] = data;
            }
            data.delta = isNew ? Vector2.zero : position - data.position;
            data.position = position;
            var results = new List<RaycastResult>();
            RaycastAll(data, results);
            data.pointerCurrentRaycast = results.Count > 0 ? results[0] : new RaycastResult();
            var over = data.pointerCurrentRaycast.gameObject;

            bool justPressed = pressed && !data.wasPressed;
            bool justReleased = !pressed && data.wasPressed;
            data.wasPressed = pressed;

            if (justPressed) Press(data, over);
            if (!justReleased) HandleEnterExit(data, over);
            if (pressed && !justPressed) Drag(data);
            if (justReleased)
            {
                Release(data, over);
                HandleEnterExit(data, over);
            }
            return data;
        }

        /// <summary>
        /// Click count and click time are left untouched here, while Unity's input module updates
        /// them on each press to count repeated clicks.
        /// </summary>
        void Press(PointerEventData data, GameObject over)
        {
            data.eligibleForClick = true;
            data.delta = Vector2.zero;
            data.dragging = false;
            data.useDragThreshold = true;
            data.pressPosition = data.position;
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            if (ExecuteEvents.GetEventHandler<ISelectHandler>(over) != selected) SetSelectedGameObject(null, data);

            var pressHandler = ExecuteEvents.ExecuteHierarchy(over, data, ExecuteEvents.pointerDownHandler);
            if (pressHandler == null) pressHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            data.pointerPress = pressHandler;
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
            if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
        }

        void Drag(PointerEventData data)
        {
            if (data.pointerDrag == null) return;
            bool moving = data.IsPointerMoving();
            if (!data.dragging && moving && (!data.useDragThreshold || (data.pressPosition - data.position).sqrMagnitude >= pixelDragThreshold * pixelDragThreshold))
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                data.dragging = true;
            }
            if (data.dragging && moving)
            {
                if (data.pointerPress != data.pointerDrag)
                {
                    ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                    data.eligibleForClick = false;
                    data.pointerPress = null;
                }
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
            }
        }

        /// <summary>
        /// No drop event is sent here; Unity's input module sends drop to the handler above the
        /// object under the pointer before end drag.
        /// </summary>
        void Release(PointerEventData data, GameObject over)
        {
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
            data.eligibleForClick = false;
            data.pointerPress = null;
            if (data.pointerDrag != null && data.dragging) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            data.pointerDrag = null;
        }

        // Sends exit to the objects the pointer left and enter to those it entered, up to their
        // common ancestor.
        static void HandleEnterExit(PointerEventData data, GameObject newEnter)
        {
            if (newEnter == data.pointerEnter) return;
            Transform common = null;
            if (newEnter != null && data.pointerEnter != null)
                for (var t = data.pointerEnter.transform; t != null && common == null; t = t.parent)
                    if (newEnter.transform.IsChildOf(t)) common = t;
            if (data.pointerEnter != null)
            {
                for (var t = data.pointerEnter.transform; t != null && t != common; t = t.parent)
                    ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
            }
            data.pointerEnter = newEnter;
            if (newEnter == null) return;
            for (var t = newEnter.transform; t != null && t != common; t = t.parent)
                ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
        }
    }
}
