// Stand-in for UnityEngine.RectTransform (engine not available): anchors, pivot, size, the rect they give and the
// anchored position, from which the local position follows.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        static Vector2 Mul(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }

        public enum Axis { Horizontal, Vertical }

        Rect ParentRect { get { var p = parent as RectTransform; return p != null ? p.rect : new Rect(0, 0, 0, 0); } }

        public Rect rect
        {
            get
            {
                var pr = ParentRect;
                var size = sizeDelta + Mul(pr.size, anchorMax - anchorMin);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        Vector2 AnchorReference
        {
            get
            {
                var pr = ParentRect;
                var a = new Vector2(Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
                return pr.min + Mul(pr.size, a);
            }
        }

        // As in Unity, the anchored position (with the local z) is what is kept, so the local position follows
        // the parent's rect when that changes.
        Vector3 anchored;
        public override Vector3 localPosition
        {
            get { var r = AnchorReference; return new Vector3(anchored.x + r.x, anchored.y + r.y, anchored.z); }
            set { var r = AnchorReference; anchored = new Vector3(value.x - r.x, value.y - r.y, value.z); }
        }
        public Vector2 anchoredPosition
        {
            get { return anchored; }
            set { anchored = new Vector3(value.x, value.y, anchored.z); }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var pr = ParentRect;
            var s = sizeDelta;
            if (axis == Axis.Horizontal) s.x = size - pr.size.x * (anchorMax.x - anchorMin.x);
            else s.y = size - pr.size.y * (anchorMax.y - anchorMin.y);
            sizeDelta = s;
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
        }
    }
}
