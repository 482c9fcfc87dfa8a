using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UguiExtensions
{
    /// <summary>
    /// Sizes itself around its children, as a chat bubble around its text. On an axis fitted to
    /// PreferredSize it is as long as its longest child plus the padding; on one fitted to
    /// FixedSize it takes fixedSize. With the axis's ratio mode ParentSize that length is held
    /// between the min and max ratios of the parent's size less limitPadding. The children are
    /// placed inside the padding at their preferred size, at most the room left, so a long text
    /// wraps at the widest the fitter may grow. layoutGroupComplete fires after each layout.
    /// </summary>
    public class WrapChildrenFitter : LayoutGroup
    {
        public enum FitMode { Unconstrained, PreferredSize, FixedSize }
        public enum SelfSizeRatioMode { None, ParentSize }

        public RectOffset limitPadding = new RectOffset();
        public FitMode horizontalFit = FitMode.PreferredSize;
        public FitMode verticalFit = FitMode.PreferredSize;
        public SelfSizeRatioMode selfSizeWidthRatio = SelfSizeRatioMode.None;
        public SelfSizeRatioMode selfSizeHeightRatio = SelfSizeRatioMode.None;
        public Vector2 fixedSize = Vector2.zero;
        public float maxWidthRatio = 1f;
        public float minWidthRatio = 0f;
        public float maxHeightRatio = 1f;
        public float minHeightRatio = 0f;
        public UnityEvent layoutGroupComplete = new UnityEvent();
        // Set after a child changed: the layout is done again at the end of the frame.
        public bool needRecalculate;

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            CalculateAlong(0);
        }

        public override void CalculateLayoutInputVertical()
        {
            CalculateAlong(1);
        }

        public override void SetLayoutHorizontal()
        {
            SetAlong(0);
        }

        public override void SetLayoutVertical()
        {
            SetAlong(1);
            if (layoutGroupComplete != null)
                layoutGroupComplete.Invoke();
        }

        void LateUpdate()
        {
            if (!needRecalculate) return;
            needRecalculate = false;
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }

        private float PaddingAlong(int axis)
        {
            return axis == 0 ? padding.left + padding.right : padding.top + padding.bottom;
        }

        private void CalculateAlong(int axis)
        {
            float longest = 0f;
            foreach (RectTransform child in rectChildren)
                longest = Mathf.Max(longest, LayoutUtility.GetPreferredSize(child, axis));
            float size = longest + PaddingAlong(axis);
            SetLayoutInputForAxis(size, size, -1f, axis);
        }

        private void SetAlong(int axis)
        {
            FitMode fit = axis == 0 ? horizontalFit : verticalFit;
            if (fit != FitMode.Unconstrained)
            {
                float size = fit == FitMode.FixedSize ? (axis == 0 ? fixedSize.x : fixedSize.y) : GetTotalPreferredSize(axis);
                RectTransform parent = rectTransform.parent as RectTransform;
                if ((axis == 0 ? selfSizeWidthRatio : selfSizeHeightRatio) == SelfSizeRatioMode.ParentSize && parent != null)
                {
                    float room = axis == 0
                        ? parent.rect.width - limitPadding.left - limitPadding.right
                        : parent.rect.height - limitPadding.top - limitPadding.bottom;
                    float min = room * (axis == 0 ? minWidthRatio : minHeightRatio);
                    float max = room * (axis == 0 ? maxWidthRatio : maxHeightRatio);
                    size = Mathf.Clamp(size, min, Mathf.Max(min, max));
                }
                rectTransform.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
            }

            float inner = (axis == 0 ? rectTransform.rect.width : rectTransform.rect.height) - PaddingAlong(axis);
            foreach (RectTransform child in rectChildren)
            {
                float childSize = Mathf.Min(LayoutUtility.GetPreferredSize(child, axis), Mathf.Max(inner, 0f));
                SetChildAlongAxis(child, axis, axis == 0 ? padding.left : padding.top, childSize);
            }
        }
    }
}
