/*
 * Darkens its rect with a translucent overlay that leaves a rectangular hole over the arrow
 * RectTransform, and lets clicks inside that hole pass through to the UI beneath. Every frame,
 * Update calls DoUpdate, which takes the arrow's size and its position converted into the canvas's
 * local space, shifts that point by half the size for edge and corner anchors, and marks the
 * graphic dirty. OnFillVBO then builds the overlay as four quads around the hole from center and
 * size, and places guideImg at the hole's bottom-right corner.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zero.UI
{
    public class GuideMask : MaskableGraphic, ICanvasRaycastFilter
    {
        public RectTransform arrow;
        private RectTransform ctgTrans;

        public RectTransform guideImg;

        public Vector2 center = Vector2.zero;
        public Vector2 size = new Vector2(0, 0);

        protected override void Awake()
        {
            // Set in Awake, so any colour chosen in the inspector is replaced by 75% opaque black.
            color = new Color(0.0f, 0.0f, 0.0f, 0.75f);
        }

        public void DoUpdate()
        {
            // Builds on the first update with an arrow and again only when arrow is reassigned;
            // moving or resizing the same arrow afterwards does not refresh the hole.
            if (ctgTrans != arrow) {
                ctgTrans = arrow;

                // sizeDelta equals the real size only when the arrow's anchors coincide.
                size = arrow.sizeDelta;

                Vector2 pos = arrow.position;

                RectTransformUtility.ScreenPointToLocalPointInRectangle(
                    canvas.transform as RectTransform,
                    pos,
                    canvas.GetComponent<Camera>(),
                    out pos);

                // When an anchored coordinate is zero, the arrow sits on an anchor edge or corner,
                // so its point is shifted toward the arrow's center.
                if (arrow.anchoredPosition.x == 0 || arrow.anchoredPosition.y == 0) {
                    pos = offsetPos(pos, arrow.anchorMin);
                }

                center = pos;

                this.SetAllDirty();
            }

        }

        /// <summary>
        /// Shifts the point by half of size, in the direction chosen by anchorMin; for anchorMin
        /// (0,1) and size (100,40), x gains 50 and y loses 20. Any other anchorMin returns pos
        /// unchanged.
        /// </summary>
        private Vector2 offsetPos(Vector2 pos, Vector2 min) {
            //左上
            if (min.x == 0.0f && min.y == 1.0f) {
                pos.x += size.x / 2;
                pos.y -= size.y / 2;
            } else if (min.x == 0.0f && min.y == 0.5f) {
                pos.x += size.x / 2;
            } else if (min.x == 0.0f && min.y == 0.0f) {
                //左下
                pos.x += size.x / 2;
                pos.y += size.y / 2;
            } else if (min.x == 0.5f && min.y == 1.0f) {
                //上
                pos.y -= size.y / 2;
            } else if (min.x == 0.5f && min.y == 0.5f) {
            } else if (min.x == 0.5f && min.y == 0.0f) {
                //下
                pos.y += size.y / 2;
            } else if (min.x == 1.0f && min.y == 1.0f) {
                //右上
                pos.x -= size.x / 2;
                pos.y -= size.y / 2;
            } else if (min.x == 1.0f && min.y == 0.5f) {
                //右
                pos.x -= size.x / 2;
            } else if (min.x == 1.0f && min.y == 0.0f) {
                //右下
                pos.x -= size.x / 2;
                pos.y += size.y / 2;
            }

            return pos;
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            // Returning false inside the arrow's rect makes the mask ignore that click, so it
            // reaches the UI behind the hole.
            return !RectTransformUtility.RectangleContainsScreenPoint(arrow, sp, eventCamera);
        }

        protected override void OnFillVBO(System.Collections.Generic.List<UIVertex> vbo)
        {
            // Rect bounds relative to the pivot: a width of 800 with pivot x 0.5 gives x from -400
            // to 400.
            var outer = new Vector4(-rectTransform.pivot.x * rectTransform.rect.width, -rectTransform.pivot.y * rectTransform.rect.height, (1 - rectTransform.pivot.x) * rectTransform.rect.width, (1 - rectTransform.pivot.y) * rectTransform.rect.height);
            var inner = new Vector4(center.x - size.x / 2, center.y - size.y / 2, center.x + size.x * 0.5f, center.y + size.y * 0.5f);

            vbo.Clear();
            var vert = UIVertex.simpleVert;

            vert.color = color;

            // Left, top, right and bottom strips, which together cover everything except the inner
            // rectangle.
            var vertices = new[] 
            {
                new Vector2(outer.x, outer.y),
                new Vector2(outer.x, outer.w),
                new Vector2(inner.x, outer.w),
                new Vector2(inner.x, outer.y),

                new Vector2(inner.x, inner.w),
                new Vector2(inner.x, outer.w),
                new Vector2(inner.z, outer.w),
                new Vector2(inner.z, inner.w),

                new Vector2(inner.z, outer.y),
                new Vector2(inner.z, outer.w),
                new Vector2(outer.z, outer.w),
                new Vector2(outer.z, outer.y),

                new Vector2(inner.x, outer.y),
                new Vector2(inner.x, inner.y),
                new Vector2(inner.z, inner.y),
                new Vector2(inner.z, outer.y),
            };

            // Each consecutive group of four vertices in this list forms one quad.
            foreach (var vertex in vertices) {
                vert.position = vertex;
                vbo.Add(vert);
            }

            if (guideImg)  {
                guideImg.anchoredPosition = new Vector2(inner.z, inner.y);
            }
        }

        void Update()
        {
            DoUpdate();
        }
    }
}
