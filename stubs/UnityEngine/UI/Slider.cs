// Stand-in for UnityEngine.UI.Slider and Scrollbar (engine not available): a clamped value (whole
// numbers or steps if asked) that moves the fill and handle anchors, follows the pointer on press and
// drag, and fires onValueChanged when it changes.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] RectTransform m_FillRect, m_HandleRect;
        [SerializeField] Direction m_Direction = Direction.LeftToRight;
        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        [SerializeField] bool m_WholeNumbers;
        SliderEvent m_OnValueChanged = new SliderEvent();

        internal override void OnCloned() { base.OnCloned(); m_OnValueChanged = new SliderEvent(); }

        public RectTransform fillRect { get { return m_FillRect; } set { m_FillRect = value; UpdateVisuals(); } }
        public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; UpdateVisuals(); } }
        public Direction direction { get { return m_Direction; } set { m_Direction = value; UpdateVisuals(); } }
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); UpdateVisuals(); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); UpdateVisuals(); } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); UpdateVisuals(); } }
        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public virtual float value { get { return m_WholeNumbers ? AxisUtil.Round(m_Value) : m_Value; } set { Set(value); } }
        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.Clamp01((value - m_MinValue) / (m_MaxValue - m_MinValue)); }
            set { this.value = m_MinValue + (m_MaxValue - m_MinValue) * Mathf.Clamp01(value); }
        }

        int Axis { get { return m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1; } }
        bool Reversed { get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; } }

        protected virtual void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers) v = AxisUtil.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            UpdateVisuals();
            if (sendCallback) m_OnValueChanged.Invoke(v);
        }
        void Set(float input) { Set(input, true); }

        protected override void OnEnable() { base.OnEnable(); Set(m_Value, false); UpdateVisuals(); }

        void UpdateVisuals()
        {
            float n = normalizedValue;
            if (Reversed) AxisUtil.Anchor(m_FillRect, Axis, 1f - n, 1f); else AxisUtil.Anchor(m_FillRect, Axis, 0f, n);
            float h = Reversed ? 1f - n : n;
            AxisUtil.Anchor(m_HandleRect, Axis, h, h);
        }

        void UpdateDrag(PointerEventData e)
        {
            var area = (m_HandleRect != null ? m_HandleRect.parent : m_FillRect != null ? m_FillRect.parent : null) as RectTransform;
            float f;
            if (AxisUtil.Fraction(area, e, Axis, 0f, out f)) normalizedValue = Reversed ? 1f - f : f;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            base.OnPointerDown(eventData);
            UpdateDrag(eventData);
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) UpdateDrag(eventData);
        }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
    }

    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] RectTransform m_HandleRect;
        [SerializeField] Direction m_Direction = Direction.LeftToRight;
        [SerializeField] float m_Value, m_Size = 0.2f;
        [SerializeField] int m_NumberOfSteps;
        ScrollEvent m_OnValueChanged = new ScrollEvent();

        internal override void OnCloned() { base.OnCloned(); m_OnValueChanged = new ScrollEvent(); }

        public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; UpdateVisuals(); } }
        public Direction direction { get { return m_Direction; } set { m_Direction = value; UpdateVisuals(); } }
        public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); UpdateVisuals(); } }
        public int numberOfSteps { get { return m_NumberOfSteps; } set { m_NumberOfSteps = value; Set(m_Value); UpdateVisuals(); } }
        public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float value
        {
            get
            {
                float v = m_Value;
                if (m_NumberOfSteps > 1) v = AxisUtil.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return v;
            }
            set { Set(value); }
        }

        int Axis { get { return m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1; } }
        bool Reversed { get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; } }

        void Set(float input, bool sendCallback)
        {
            float old = value;
            m_Value = Mathf.Clamp01(input);
            if (old == value) return;
            UpdateVisuals();
            if (sendCallback) m_OnValueChanged.Invoke(value);
        }
        void Set(float input) { Set(input, true); }

        protected override void OnEnable() { base.OnEnable(); UpdateVisuals(); }

        void UpdateVisuals()
        {
            float min = value * (1f - m_Size);
            if (Reversed) AxisUtil.Anchor(m_HandleRect, Axis, 1f - m_Size - min, 1f - min);
            else AxisUtil.Anchor(m_HandleRect, Axis, min, min + m_Size);
        }

        void UpdateDrag(PointerEventData e)
        {
            var area = m_HandleRect != null ? m_HandleRect.parent as RectTransform : null;
            if (area == null) return;
            float f;
            if (AxisUtil.Fraction(area, e, Axis, AxisUtil.Get(area.rect.size, Axis) * m_Size, out f)) Set(Reversed ? 1f - f : f);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) UpdateDrag(eventData);
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) UpdateDrag(eventData);
        }
        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) UpdateDrag(eventData);
        }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
    }
}
