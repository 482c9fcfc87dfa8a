// Stand-in for UnityEngine.UI.ScrollRect (engine not available): the content is moved inside the
// viewport by dragging or by the normalized position (0..1 over the part of the content that does not
// fit); after a drag it keeps its velocity (inertia) or springs back (elastic) each frame, and
// onValueChanged reports the normalized position whenever the content moved.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content, m_Viewport;
        [SerializeField] bool m_Horizontal = true, m_Vertical = true;
        [SerializeField] MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] float m_Elasticity = 0.1f;
        [SerializeField] bool m_Inertia = true;
        [SerializeField] float m_DecelerationRate = 0.135f;
        [SerializeField] float m_ScrollSensitivity = 1f;
        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        Vector2 velocityValue, pointerStart, contentStart, prevPosition;
        bool dragging, hasPrev;
        Bounds contentBounds, viewBounds, prevContentBounds, prevViewBounds;

        internal override void OnCloned() { base.OnCloned(); m_OnValueChanged = new ScrollRectEvent(); dragging = hasPrev = false; }

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
        /// <summary>
        /// Unity's ScrollRect moves the content on scroll-wheel events scaled by this value. This
        /// stub handles no scroll events, so the value is stored but never read.
        /// </summary>
        public float scrollSensitivity { get { return m_ScrollSensitivity; } set { m_ScrollSensitivity = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        protected RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; } }

        protected override void OnDisable()
        {
            dragging = false;
            velocityValue = Vector2.zero;
            base.OnDisable();
        }

        // Bounds of the viewport and of the content, both in the viewport's local space.
        void UpdateBounds()
        {
            var vr = viewRect.rect;
            viewBounds = new Bounds(new Vector3(vr.center.x, vr.center.y), new Vector3(vr.width, vr.height));
            if (m_Content == null) { contentBounds = new Bounds(); return; }
            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            var vt = viewRect;
            var b = new Bounds(vt.InverseTransformPoint(corners[0]), Vector3.zero);
            for (int i = 1; i < 4; i++) b.Encapsulate(vt.InverseTransformPoint(corners[i]));
            // Content smaller than the viewport is padded to its size around the content's pivot.
            var size = b.size; var center = b.center; var pivot = m_Content.pivot;
            float dx = viewBounds.size.x - size.x, dy = viewBounds.size.y - size.y;
            if (dx > 0f) { center.x -= dx * (pivot.x - 0.5f); size.x = viewBounds.size.x; }
            if (dy > 0f) { center.y -= dy * (pivot.y - 0.5f); size.y = viewBounds.size.y; }
            b.size = size; b.center = center;
            contentBounds = b;
        }

        public Vector2 normalizedPosition { get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); } }
        public float horizontalNormalizedPosition { get { return GetNormalizedPosition(0); } set { SetNormalizedPosition(value, 0); } }
        public float verticalNormalizedPosition { get { return GetNormalizedPosition(1); } set { SetNormalizedPosition(value, 1); } }

        float GetNormalizedPosition(int axis)
        {
            UpdateBounds();
            float cMin = AxisUtil.Get(contentBounds.min, axis), vMin = AxisUtil.Get(viewBounds.min, axis);
            float cSize = AxisUtil.Get(contentBounds.size, axis), vSize = AxisUtil.Get(viewBounds.size, axis);
            if (cSize <= vSize) return vMin > cMin ? 1f : 0f;
            return (vMin - cMin) / (cSize - vSize);
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            // Unity first forces a pending layout rebuild and leaves onValueChanged to its next
            // LateUpdate. This stub rebuilds nothing and raises the event at once through
            // NotifyIfMoved.
            if (m_Content == null) return;
            EnsurePrev();
            UpdateBounds();
            float hidden = AxisUtil.Get(contentBounds.size, axis) - AxisUtil.Get(viewBounds.size, axis);
            float wantedMin = AxisUtil.Get(viewBounds.min, axis) - value * hidden;
            float delta = wantedMin - AxisUtil.Get(contentBounds.min, axis);
            if (Mathf.Abs(delta) <= 0.01f) return;
            var pos = m_Content.anchoredPosition;
            m_Content.anchoredPosition = AxisUtil.With(pos, axis, AxisUtil.Get(pos, axis) + delta);
            velocityValue = AxisUtil.With(velocityValue, axis, 0f);
            UpdateBounds();
            NotifyIfMoved();
        }

        public void StopMovement() { velocityValue = Vector2.zero; }

        // How far the content must move (as it is, or moved by delta) to cover the viewport again.
        Vector2 CalculateOffset(Vector2 delta)
        {
            var offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted) return offset;
            for (int axis = 0; axis < 2; axis++)
            {
                if (axis == 0 ? !m_Horizontal : !m_Vertical) continue;
                float min = AxisUtil.Get(contentBounds.min, axis) + AxisUtil.Get(delta, axis);
                float max = AxisUtil.Get(contentBounds.max, axis) + AxisUtil.Get(delta, axis);
                float vMin = AxisUtil.Get(viewBounds.min, axis), vMax = AxisUtil.Get(viewBounds.max, axis);
                float o = 0f;
                if (min > vMin) o = vMin - min;
                else if (max < vMax) o = vMax - max;
                offset = AxisUtil.With(offset, axis, o);
            }
            return offset;
        }

        static float RubberDelta(float overStretching, float viewSize)
        {
            return (1f - 1f / (Mathf.Abs(overStretching) * 0.55f / viewSize + 1f)) * viewSize * Mathf.Sign(overStretching);
        }

        void SetContentAnchoredPosition(Vector2 position)
        {
            var cur = m_Content.anchoredPosition;
            if (!m_Horizontal) position.x = cur.x;
            if (!m_Vertical) position.y = cur.y;
            if (position != cur) { m_Content.anchoredPosition = position; UpdateBounds(); }
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) velocityValue = Vector2.zero;
        }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            EnsurePrev();
            UpdateBounds();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out pointerStart);
            contentStart = m_Content.anchoredPosition;
            dragging = true;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null || !dragging) return;
            Vector2 local;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out local)) return;
            UpdateBounds();
            var position = contentStart + (local - pointerStart);
            var offset = CalculateOffset(position - m_Content.anchoredPosition);
            position += offset;
            if (m_MovementType == MovementType.Elastic)
            {
                if (offset.x != 0f) position.x -= RubberDelta(offset.x, viewBounds.size.x);
                if (offset.y != 0f) position.y -= RubberDelta(offset.y, viewBounds.size.y);
            }
            SetContentAnchoredPosition(position);
        }
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) dragging = false;
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null) return;
            EnsurePrev();
            UpdateBounds();
            float dt = Time.unscaledDeltaTime;
            var offset = CalculateOffset(Vector2.zero);
            // Unity skips this motion step when unscaledDeltaTime is 0. Here it still runs, so
            // with Clamped movement, content outside the viewport snaps back even on a zero-time
            // frame.
            if (!dragging && (offset != Vector2.zero || velocityValue != Vector2.zero))
            {
                var position = m_Content.anchoredPosition;
                for (int axis = 0; axis < 2; axis++)
                {
                    float o = AxisUtil.Get(offset, axis), v = AxisUtil.Get(velocityValue, axis), p = AxisUtil.Get(position, axis);
                    if (m_MovementType == MovementType.Elastic && o != 0f)
                    {
                        p = SmoothDamp(p, p + o, ref v, m_Elasticity, dt);
                        if (Mathf.Abs(v) < 1f) v = 0f;
                    }
                    else if (m_Inertia)
                    {
                        v *= Mathf.Pow(m_DecelerationRate, dt);
                        if (Mathf.Abs(v) < 1f) v = 0f;
                        p += v * dt;
                    }
                    else v = 0f;
                    velocityValue = AxisUtil.With(velocityValue, axis, v);
                    position = AxisUtil.With(position, axis, p);
                }
                if (m_MovementType == MovementType.Clamped)
                    position += CalculateOffset(position - m_Content.anchoredPosition);
                SetContentAnchoredPosition(position);
            }
            if (dragging && m_Inertia && dt > 0f)
            {
                var newVelocity = (m_Content.anchoredPosition - prevPosition) / dt;
                velocityValue = velocityValue + (newVelocity - velocityValue) * Mathf.Clamp01(dt * 10f);
            }
            NotifyIfMoved();
        }

        void NotifyIfMoved()
        {
            if (hasPrev && m_Content.anchoredPosition == prevPosition && SameBounds(viewBounds, prevViewBounds) && SameBounds(contentBounds, prevContentBounds)) return;
            Remember();
            m_OnValueChanged.Invoke(normalizedPosition);
        }
        void Remember()
        {
            hasPrev = true;
            prevPosition = m_Content.anchoredPosition;
            prevViewBounds = viewBounds;
            prevContentBounds = contentBounds;
        }
        // The state that a first change is measured from.
        void EnsurePrev() { if (!hasPrev && m_Content != null) { UpdateBounds(); Remember(); } }
        static bool SameBounds(Bounds a, Bounds b) { return a.center == b.center && a.size == b.size; }

        static float SmoothDamp(float current, float target, ref float velocity, float smoothTime, float dt)
        {
            smoothTime = Mathf.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime, x = omega * dt;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (velocity + omega * change) * dt;
            velocity = (velocity - omega * temp) * exp;
            float result = target + (change + temp) * exp;
            if (target - current > 0f == result > target) { result = target; velocity = dt > 0f ? (result - target) / dt : 0f; }
            return result;
        }
    }
}
