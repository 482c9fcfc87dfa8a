// Stand-in for the UnityEngine.UI layout system (engine not available): the layout interfaces,
// LayoutElement, LayoutGroup (the base that custom groups derive from), GridLayoutGroup, LayoutUtility
// and LayoutRebuilder, which computes sizes bottom-up and places children top-down, horizontally then
// vertically, when a canvas update runs or ForceRebuildLayoutImmediate is called.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
    }
    public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
    public interface ILayoutGroup : ILayoutController { }
    public interface ILayoutSelfController : ILayoutController { }
    public interface ILayoutIgnorer { bool ignoreLayout { get; } }

    static class LayoutParts
    {
        // The components of type T on rect that take part: enabled if they are behaviours.
        public static List<T> Enabled<T>(Component rect)
        {
            var list = new List<T>();
            if (rect == null) return list;
            foreach (var c in rect.GetComponents<T>())
            {
                var b = c as Behaviour;
                if (b == null || b.isActiveAndEnabled) list.Add(c);
            }
            return list;
        }
    }

    public static class LayoutUtility
    {
        public static float GetPreferredSize(RectTransform rect, int axis) { return axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect); }
        public static float GetPreferredWidth(RectTransform rect) { return Mathf.Max(GetLayoutProperty(rect, e => e.minWidth, 0f), GetLayoutProperty(rect, e => e.preferredWidth, 0f)); }
        public static float GetPreferredHeight(RectTransform rect) { return Mathf.Max(GetLayoutProperty(rect, e => e.minHeight, 0f), GetLayoutProperty(rect, e => e.preferredHeight, 0f)); }

        // The value of the highest-priority element that sets it (not negative); the largest on a tie.
        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
        {
            if (rect == null) return 0f;
            float result = defaultValue;
            int best = int.MinValue;
            foreach (var e in LayoutParts.Enabled<ILayoutElement>(rect))
            {
                int priority = e.layoutPriority;
                if (priority < best) continue;
                float v = property(e);
                if (v < 0f) continue;
                if (priority > best) { result = v; best = priority; }
                else if (v > result) result = v;
            }
            return result;
        }
    }

    public class LayoutRebuilder : ICanvasElement
    {
        readonly RectTransform root;
        LayoutRebuilder(RectTransform root) { this.root = root; }

        public Transform transform { get { return root; } }
        public bool IsDestroyed() { return root == null; }
        public void LayoutComplete() { }
        public void GraphicUpdateComplete() { }
        public override bool Equals(object obj) { var o = obj as LayoutRebuilder; return o != null && ReferenceEquals(o.root, root); }
        public override int GetHashCode() { return ReferenceEquals(root, null) ? 0 : root.GetHashCode(); }
        public override string ToString() { return "(Layout Rebuilder for) " + root; }

        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot != null) new LayoutRebuilder(layoutRoot).Rebuild(CanvasUpdate.Layout);
        }

        public void Rebuild(CanvasUpdate executing)
        {
            if (executing != CanvasUpdate.Layout || root == null) return;
            Calculate(root, e => e.CalculateLayoutInputHorizontal());
            Control(root, c => c.SetLayoutHorizontal());
            Calculate(root, e => e.CalculateLayoutInputVertical());
            Control(root, c => c.SetLayoutVertical());
        }

        // Self controllers (fitters) first, then groups; then the children.
        static void Control(RectTransform rect, Action<ILayoutController> action)
        {
            if (rect == null) return;
            var controllers = LayoutParts.Enabled<ILayoutController>(rect);
            if (controllers.Count == 0) return;
            foreach (var c in controllers) if (c is ILayoutSelfController) action(c);
            foreach (var c in controllers) if (!(c is ILayoutSelfController)) action(c);
            for (int i = 0; i < rect.childCount; i++) Control(rect.GetChild(i) as RectTransform, action);
        }

        // Children first, as a group's size comes from its children's.
        static void Calculate(RectTransform rect, Action<ILayoutElement> action)
        {
            if (rect == null) return;
            var elements = LayoutParts.Enabled<ILayoutElement>(rect);
            if (elements.Count == 0 && LayoutParts.Enabled<ILayoutGroup>(rect).Count == 0) return;
            for (int i = 0; i < rect.childCount; i++) Calculate(rect.GetChild(i) as RectTransform, action);
            foreach (var e in elements) action(e);
        }

        // Queues the topmost layout group above rect (or rect itself if it controls a layout).
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null) return;
            var layoutRoot = rect;
            while (true)
            {
                var parent = layoutRoot.parent as RectTransform;
                if (parent == null || LayoutParts.Enabled<ILayoutGroup>(parent).Count == 0) break;
                layoutRoot = parent;
            }
            if (layoutRoot == rect && LayoutParts.Enabled<ILayoutController>(layoutRoot).Count == 0) return;
            CanvasUpdateRegistry.RegisterCanvasElementForLayoutRebuild(new LayoutRebuilder(layoutRoot));
        }
    }

    public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        bool m_IgnoreLayout;
        float m_MinWidth = -1f, m_MinHeight = -1f, m_PreferredWidth = -1f, m_PreferredHeight = -1f, m_FlexibleWidth = -1f, m_FlexibleHeight = -1f;
        int m_LayoutPriority = 1;

        void Set<T>(ref T field, T value) { if (EqualityComparer<T>.Default.Equals(field, value)) return; field = value; SetDirty(); }
        public virtual bool ignoreLayout { get { return m_IgnoreLayout; } set { Set(ref m_IgnoreLayout, value); } }
        public virtual float minWidth { get { return m_MinWidth; } set { Set(ref m_MinWidth, value); } }
        public virtual float minHeight { get { return m_MinHeight; } set { Set(ref m_MinHeight, value); } }
        public virtual float preferredWidth { get { return m_PreferredWidth; } set { Set(ref m_PreferredWidth, value); } }
        public virtual float preferredHeight { get { return m_PreferredHeight; } set { Set(ref m_PreferredHeight, value); } }
        public virtual float flexibleWidth { get { return m_FlexibleWidth; } set { Set(ref m_FlexibleWidth, value); } }
        public virtual float flexibleHeight { get { return m_FlexibleHeight; } set { Set(ref m_FlexibleHeight, value); } }
        public virtual int layoutPriority { get { return m_LayoutPriority; } set { Set(ref m_LayoutPriority, value); } }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }

        protected override void OnEnable() { base.OnEnable(); SetDirty(); }
        protected override void OnDisable() { SetDirty(); base.OnDisable(); }
        protected void SetDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform); }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        List<RectTransform> m_RectChildren = new List<RectTransform>();
        Vector2 totalMin, totalPreferred, totalFlexible;

        internal override void OnCloned()
        {
            base.OnCloned();
            m_RectChildren = new List<RectTransform>();
            if (m_Padding != null) m_Padding = new RectOffset(m_Padding.left, m_Padding.right, m_Padding.top, m_Padding.bottom);
        }

        public RectOffset padding { get { return m_Padding; } set { SetProperty(ref m_Padding, value); } }
        protected RectTransform rectTransform { get { return transform as RectTransform; } }
        protected List<RectTransform> rectChildren { get { return m_RectChildren; } }

        // Collects the active children that do not ignore layout.
        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                var rt = transform.GetChild(i) as RectTransform;
                if (rt == null || !rt.gameObject.activeInHierarchy) continue;
                bool ignore = false;
                // Here a child is dropped if any enabled ignorer on it says so. Unity reads every
                // ignorer, disabled or not, and keeps the child as soon as one of them does not
                // ignore layout.
                foreach (var ig in LayoutParts.Enabled<ILayoutIgnorer>(rt)) if (ig.ignoreLayout) ignore = true;
                if (!ignore) m_RectChildren.Add(rt);
            }
        }
        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        public virtual float minWidth { get { return GetTotalMinSize(0); } }
        public virtual float preferredWidth { get { return GetTotalPreferredSize(0); } }
        public virtual float flexibleWidth { get { return GetTotalFlexibleSize(0); } }
        public virtual float minHeight { get { return GetTotalMinSize(1); } }
        public virtual float preferredHeight { get { return GetTotalPreferredSize(1); } }
        public virtual float flexibleHeight { get { return GetTotalFlexibleSize(1); } }
        public virtual int layoutPriority { get { return 0; } }

        protected float GetTotalMinSize(int axis) { return AxisUtil.Get(totalMin, axis); }
        protected float GetTotalPreferredSize(int axis) { return AxisUtil.Get(totalPreferred, axis); }
        protected float GetTotalFlexibleSize(int axis) { return AxisUtil.Get(totalFlexible, axis); }
        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            this.totalMin = AxisUtil.With(this.totalMin, axis, totalMin);
            this.totalPreferred = AxisUtil.With(this.totalPreferred, axis, totalPreferred);
            this.totalFlexible = AxisUtil.With(this.totalFlexible, axis, totalFlexible);
        }

        // Places a child from the parent's left (axis 0) or top (axis 1) edge, anchored there.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            float edge = axis == 0 ? 0f : 1f;
            rect.anchorMin = AxisUtil.With(rect.anchorMin, axis, edge);
            rect.anchorMax = AxisUtil.With(rect.anchorMax, axis, edge);
            rect.sizeDelta = AxisUtil.With(rect.sizeDelta, axis, size);
            float p = axis == 0 ? pos + size * rect.pivot.x : -pos - size * (1f - rect.pivot.y);
            rect.anchoredPosition = AxisUtil.With(rect.anchoredPosition, axis, p);
        }

        protected override void OnEnable() { base.OnEnable(); SetDirty(); }
        protected override void OnDisable() { LayoutRebuilder.MarkLayoutForRebuild(rectTransform); base.OnDisable(); }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) return;
            currentValue = newValue;
            SetDirty();
        }
        protected void SetDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
    }

    // Only its name is bound to Lua: it lays nothing out.
    public class GridLayoutGroup : LayoutGroup
    {
        /// <summary>
        /// Unity's grid overrides the input passes to report sizes from cell size, spacing, padding
        /// and constraint, and it places the cells. Here the base horizontal pass only collects
        /// children and SetLayoutInputForAxis is never called, so every min, preferred and flexible
        /// size this group reports stays 0.
        /// </summary>
        public override void CalculateLayoutInputVertical() { }
        public override void SetLayoutHorizontal() { }
        public override void SetLayoutVertical() { }
    }
}
