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
        public static float GetMinSize(RectTransform rect, int axis) { return axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect); }
        public static float GetPreferredSize(RectTransform rect, int axis) { return axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect); }
        public static float GetFlexibleSize(RectTransform rect, int axis) { return axis == 0 ? GetFlexibleWidth(rect) : GetFlexibleHeight(rect); }
        public static float GetMinWidth(RectTransform rect) { return GetLayoutProperty(rect, e => e.minWidth, 0f); }
        public static float GetPreferredWidth(RectTransform rect) { return Mathf.Max(GetLayoutProperty(rect, e => e.minWidth, 0f), GetLayoutProperty(rect, e => e.preferredWidth, 0f)); }
        public static float GetFlexibleWidth(RectTransform rect) { return GetLayoutProperty(rect, e => e.flexibleWidth, 0f); }
        public static float GetMinHeight(RectTransform rect) { return GetLayoutProperty(rect, e => e.minHeight, 0f); }
        public static float GetPreferredHeight(RectTransform rect) { return Mathf.Max(GetLayoutProperty(rect, e => e.minHeight, 0f), GetLayoutProperty(rect, e => e.preferredHeight, 0f)); }
        public static float GetFlexibleHeight(RectTransform rect) { return GetLayoutProperty(rect, e => e.flexibleHeight, 0f); }

        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
        {
            ILayoutElement source;
            return GetLayoutProperty(rect, property, defaultValue, out source);
        }
        // The value of the highest-priority element that sets it (not negative); the largest on a tie.
        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue, out ILayoutElement source)
        {
            source = null;
            if (rect == null) return 0f;
            float result = defaultValue;
            int best = int.MinValue;
            foreach (var e in LayoutParts.Enabled<ILayoutElement>(rect))
            {
                int priority = e.layoutPriority;
                if (priority < best) continue;
                float v = property(e);
                if (v < 0f) continue;
                if (priority > best) { result = v; best = priority; source = e; }
                else if (v > result) { result = v; source = e; }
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
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
        List<RectTransform> m_RectChildren = new List<RectTransform>();
        Vector2 totalMin, totalPreferred, totalFlexible;

        internal override void OnCloned()
        {
            base.OnCloned();
            m_RectChildren = new List<RectTransform>();
            if (m_Padding != null) m_Padding = new RectOffset(m_Padding.left, m_Padding.right, m_Padding.top, m_Padding.bottom);
        }

        public RectOffset padding { get { return m_Padding; } set { SetProperty(ref m_Padding, value); } }
        public TextAnchor childAlignment { get { return m_ChildAlignment; } set { SetProperty(ref m_ChildAlignment, value); } }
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

        // Where the children start along the axis: after the padding, shifted by the alignment share
        // of the space left over.
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? m_Padding.left + m_Padding.right : m_Padding.top + m_Padding.bottom);
            float surplus = AxisUtil.Get(rectTransform.rect.size, axis) - required;
            int a = (int)m_ChildAlignment;
            float align = axis == 0 ? (a % 3) * 0.5f : (a / 3) * 0.5f;
            return (axis == 0 ? m_Padding.left : m_Padding.top) + surplus * align;
        }

        // Places a child from the parent's left (axis 0) or top (axis 1) edge, anchored there.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
        {
            if (rect != null) SetChildAlongAxis(rect, axis, pos, AxisUtil.Get(rect.sizeDelta, axis));
        }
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

        bool isRootLayoutGroup
        {
            get { var p = transform.parent; return p == null || LayoutParts.Enabled<ILayoutGroup>(p).Count == 0; }
        }
        protected override void OnEnable() { base.OnEnable(); SetDirty(); }
        protected override void OnDisable() { LayoutRebuilder.MarkLayoutForRebuild(rectTransform); base.OnDisable(); }
        protected override void OnDidApplyAnimationProperties() { SetDirty(); }
        protected override void OnRectTransformDimensionsChange() { base.OnRectTransformDimensionsChange(); if (isRootLayoutGroup) SetDirty(); }
        protected virtual void OnTransformChildrenChanged() { SetDirty(); }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) return;
            currentValue = newValue;
            SetDirty();
        }
        protected void SetDirty() { if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform); }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

        [SerializeField] protected Corner m_StartCorner = Corner.UpperLeft;
        [SerializeField] protected Axis m_StartAxis = Axis.Horizontal;
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;
        [SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
        [SerializeField] protected int m_ConstraintCount = 2;

        public Corner startCorner { get { return m_StartCorner; } set { SetProperty(ref m_StartCorner, value); } }
        public Axis startAxis { get { return m_StartAxis; } set { SetProperty(ref m_StartAxis, value); } }
        public Vector2 cellSize { get { return m_CellSize; } set { SetProperty(ref m_CellSize, value); } }
        public Vector2 spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }
        public Constraint constraint { get { return m_Constraint; } set { SetProperty(ref m_Constraint, value); } }
        public int constraintCount { get { return m_ConstraintCount; } set { SetProperty(ref m_ConstraintCount, Mathf.Max(1, value)); } }

        float PadH { get { return m_Padding.left + m_Padding.right; } }
        float PadV { get { return m_Padding.top + m_Padding.bottom; } }
        static int CeilDiv(int n, int d) { return Mathf.CeilToInt(n / (float)d - 0.001f); }

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            int n = rectChildren.Count, minColumns, preferredColumns;
            if (m_Constraint == Constraint.FixedColumnCount) minColumns = preferredColumns = m_ConstraintCount;
            else if (m_Constraint == Constraint.FixedRowCount) minColumns = preferredColumns = CeilDiv(n, m_ConstraintCount);
            else { minColumns = 1; preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(n)); }
            SetLayoutInputForAxis(PadH + (m_CellSize.x + m_Spacing.x) * minColumns - m_Spacing.x,
                                  PadH + (m_CellSize.x + m_Spacing.x) * preferredColumns - m_Spacing.x, -1f, 0);
        }

        public override void CalculateLayoutInputVertical()
        {
            int n = rectChildren.Count, minRows;
            if (m_Constraint == Constraint.FixedColumnCount) minRows = CeilDiv(n, m_ConstraintCount);
            else if (m_Constraint == Constraint.FixedRowCount) minRows = m_ConstraintCount;
            else
            {
                float width = rectTransform.rect.width;
                int columns = Mathf.Max(1, Mathf.FloorToInt((width - PadH + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
                minRows = Mathf.CeilToInt(n / (float)columns);
            }
            float min = PadV + (m_CellSize.y + m_Spacing.y) * minRows - m_Spacing.y;
            SetLayoutInputForAxis(min, min, -1f, 1);
        }

        public override void SetLayoutHorizontal() { SetCellsAlongAxis(0); }
        public override void SetLayoutVertical() { SetCellsAlongAxis(1); }

        void SetCellsAlongAxis(int axis)
        {
            int n = rectChildren.Count;
            if (axis == 0)
            {
                foreach (var rt in rectChildren)
                {
                    rt.anchorMin = new Vector2(0f, 1f);
                    rt.anchorMax = new Vector2(0f, 1f);
                    rt.sizeDelta = m_CellSize;
                }
                return;
            }
            var size = rectTransform.rect.size;
            int countX, countY;
            if (m_Constraint == Constraint.FixedColumnCount) { countX = m_ConstraintCount; countY = n > 0 ? CeilDiv(n, countX) : 1; }
            else if (m_Constraint == Constraint.FixedRowCount) { countY = m_ConstraintCount; countX = n > 0 ? CeilDiv(n, countY) : 1; }
            else
            {
                countX = m_CellSize.x + m_Spacing.x <= 0f ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt((size.x - PadH + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
                countY = m_CellSize.y + m_Spacing.y <= 0f ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt((size.y - PadV + m_Spacing.y + 0.001f) / (m_CellSize.y + m_Spacing.y)));
            }
            int cornerX = (int)m_StartCorner % 2, cornerY = (int)m_StartCorner / 2;
            int perMain, actualX, actualY;
            if (m_StartAxis == Axis.Horizontal)
            {
                perMain = countX;
                actualX = Mathf.Clamp(countX, 1, Mathf.Max(1, n));
                actualY = Mathf.Clamp(countY, 1, Mathf.Max(1, Mathf.CeilToInt(n / (float)perMain)));
            }
            else
            {
                perMain = countY;
                actualY = Mathf.Clamp(countY, 1, Mathf.Max(1, n));
                actualX = Mathf.Clamp(countX, 1, Mathf.Max(1, Mathf.CeilToInt(n / (float)perMain)));
            }
            float startX = GetStartOffset(0, actualX * m_CellSize.x + (actualX - 1) * m_Spacing.x);
            float startY = GetStartOffset(1, actualY * m_CellSize.y + (actualY - 1) * m_Spacing.y);
            for (int i = 0; i < n; i++)
            {
                int x = m_StartAxis == Axis.Horizontal ? i % perMain : i / perMain;
                int y = m_StartAxis == Axis.Horizontal ? i / perMain : i % perMain;
                if (cornerX == 1) x = actualX - 1 - x;
                if (cornerY == 1) y = actualY - 1 - y;
                SetChildAlongAxis(rectChildren[i], 0, startX + (m_CellSize.x + m_Spacing.x) * x, m_CellSize.x);
                SetChildAlongAxis(rectChildren[i], 1, startY + (m_CellSize.y + m_Spacing.y) * y, m_CellSize.y);
            }
        }
    }
}
