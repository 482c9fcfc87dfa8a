// Stand-in for UnityEngine.UI.Selectable, ColorBlock and Button (engine not available): pointer and
// selection state, interactable (also off under a non-interactable CanvasGroup), color tint of the
// target graphic per state; a Button's onClick fires on a left click while it is interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = new Color(1f, 1f, 1f, 1f),
                    highlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f),
                    pressedColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1f),
                    disabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f),
                    colorMultiplier = 1f,
                    fadeDuration = 0.1f,
                };
            }
        }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        protected enum SelectionState { Normal, Highlighted, Pressed, Disabled }

        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;
        Transition m_Transition = Transition.ColorTint;
        ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        bool pointerInside, pointerDown, hasSelection;

        public Transition transition { get { return m_Transition; } set { if (m_Transition != value) { m_Transition = value; OnSetProperty(); } } }
        public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; OnSetProperty(); } }
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { if (m_TargetGraphic != value) { m_TargetGraphic = value; OnSetProperty(); } } }

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                var es = EventSystem.current;
                if (!value && es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
                OnSetProperty();
            }
        }

        // Interactable unless switched off here or by an enabled CanvasGroup above (up to one that
        // ignores its parent groups).
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) stop = true;
                }
                if (stop) break;
            }
            return true;
        }

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable()) return SelectionState.Disabled;
                if (pointerDown && pointerInside) return SelectionState.Pressed;
                if (hasSelection || pointerInside) return SelectionState.Highlighted;
                return SelectionState.Normal;
            }
        }

        internal override void OnCloned() { base.OnCloned(); pointerInside = pointerDown = hasSelection = false; }

        protected override void Awake()
        {
            base.Awake();
            if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            var es = EventSystem.current;
            hasSelection = es != null && es.currentSelectedGameObject == gameObject;
            DoStateTransition(currentSelectionState, true);
        }
        protected override void OnDisable()
        {
            pointerInside = pointerDown = hasSelection = false;
            DoStateTransition(SelectionState.Normal, true);
            base.OnDisable();
        }

        void OnSetProperty() { if (isActiveAndEnabled) DoStateTransition(currentSelectionState, false); }
        void Evaluate() { if (IsActive()) DoStateTransition(currentSelectionState, false); }

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (m_Transition != Transition.ColorTint || m_TargetGraphic == null) return;
            Color c;
            switch (state)
            {
                case SelectionState.Highlighted: c = m_Colors.highlightedColor; break;
                case SelectionState.Pressed: c = m_Colors.pressedColor; break;
                case SelectionState.Disabled: c = m_Colors.disabledColor; break;
                default: c = m_Colors.normalColor; break;
            }
            float k = m_Colors.colorMultiplier;
            m_TargetGraphic.CrossFadeColor(new Color(c.r * k, c.g * k, c.b * k, c.a * k), instant ? 0f : m_Colors.fadeDuration, true, true);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            var es = EventSystem.current;
            if (IsInteractable() && es != null) es.SetSelectedGameObject(gameObject, eventData);
            pointerDown = true;
            Evaluate();
        }
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            pointerDown = false;
            Evaluate();
        }
        public virtual void OnPointerEnter(PointerEventData eventData) { pointerInside = true; Evaluate(); }
        public virtual void OnPointerExit(PointerEventData eventData) { pointerInside = false; Evaluate(); }
        public virtual void OnSelect(BaseEventData eventData) { hasSelection = true; Evaluate(); }
        public virtual void OnDeselect(BaseEventData eventData) { hasSelection = false; Evaluate(); }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        // Listeners added at run time are not copied with the object.
        internal override void OnCloned() { base.OnCloned(); m_OnClick = new ButtonClickedEvent(); }

        void Press()
        {
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }
        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }
}
