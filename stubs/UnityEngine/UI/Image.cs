// Stand-in for UnityEngine.UI.Image (engine not available): sprite, type, fill and aspect settings;
// the mesh is built as in the engine for simple, tiled and filled images (sprites carry no borders
// here, so sliced draws as simple), and raycasts can test the sprite's alpha.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ICanvasRaycastFilter, ILayoutElement
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }

        Sprite m_Sprite, m_OverrideSprite;
        Type m_Type = Type.Simple;
        bool m_PreserveAspect;
        bool m_FillCenter = true;
        FillMethod m_FillMethod = FillMethod.Radial360;
        float m_FillAmount = 1f;
        bool m_FillClockwise = true;
        int m_FillOrigin;
        float m_AlphaHitTestMinimumThreshold;

        public Sprite sprite { get { return m_Sprite; } set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { if (m_OverrideSprite == value) return; m_OverrideSprite = value; SetAllDirty(); }
        }
        public Type type { get { return m_Type; } set { if (m_Type != value) { m_Type = value; SetVerticesDirty(); } } }
        public bool preserveAspect { get { return m_PreserveAspect; } set { if (m_PreserveAspect != value) { m_PreserveAspect = value; SetVerticesDirty(); } } }
        public bool fillCenter { get { return m_FillCenter; } set { if (m_FillCenter != value) { m_FillCenter = value; SetVerticesDirty(); } } }
        public FillMethod fillMethod { get { return m_FillMethod; } set { if (m_FillMethod != value) { m_FillMethod = value; m_FillOrigin = 0; SetVerticesDirty(); } } }
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { var v = Mathf.Clamp01(value); if (m_FillAmount != v) { m_FillAmount = v; SetVerticesDirty(); } }
        }
        public bool fillClockwise { get { return m_FillClockwise; } set { if (m_FillClockwise != value) { m_FillClockwise = value; SetVerticesDirty(); } } }
        public int fillOrigin { get { return m_FillOrigin; } set { if (m_FillOrigin != value) { m_FillOrigin = value; SetVerticesDirty(); } } }
        public float alphaHitTestMinimumThreshold { get { return m_AlphaHitTestMinimumThreshold; } set { m_AlphaHitTestMinimumThreshold = value; } }

        public override Texture mainTexture
        {
            get
            {
                var s = overrideSprite;
                return s != null && s.texture != null ? (Texture)s.texture : s_WhiteTexture;
            }
        }
        // Sprites are taken at 100 pixels per unit.
        public float pixelsPerUnit
        {
            get
            {
                var c = canvas;
                return 100f / (c != null && c.referencePixelsPerUnit > 0f ? c.referencePixelsPerUnit : 100f);
            }
        }

        public override void SetNativeSize()
        {
            var s = overrideSprite;
            if (s == null) return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / pixelsPerUnit, s.rect.height / pixelsPerUnit);
            SetAllDirty();
        }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return 0f; } }
        public virtual float preferredWidth { get { var s = overrideSprite; return s == null ? 0f : s.rect.width / pixelsPerUnit; } }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float preferredHeight { get { var s = overrideSprite; return s == null ? 0f : s.rect.height / pixelsPerUnit; } }
        public virtual float flexibleHeight { get { return -1f; } }
        public virtual int layoutPriority { get { return 0; } }

        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            if (m_AlphaHitTestMinimumThreshold <= 0f) return true;
            if (m_AlphaHitTestMinimumThreshold > 1f) return false;
            var s = overrideSprite;
            if (s == null || s.texture == null) return true;
            Vector2 local;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, eventCamera, out local)) return false;
            var r = GetPixelAdjustedRect();
            float nx = (local.x - r.x) / r.width, ny = (local.y - r.y) / r.height;
            int px = Mathf.FloorToInt(s.rect.x + s.rect.width * nx), py = Mathf.FloorToInt(s.rect.y + s.rect.height * ny);
            return s.texture.GetPixel(px, py).a >= m_AlphaHitTestMinimumThreshold;
        }

        // The drawn rect, narrowed to the sprite's aspect about the pivot when preserveAspect is set.
        Rect DrawingRect(bool keepAspect)
        {
            var r = GetPixelAdjustedRect();
            var s = overrideSprite;
            if (!keepAspect || s == null || s.rect.height <= 0f || r.height <= 0f) return r;
            float spriteRatio = s.rect.width / s.rect.height, rectRatio = r.width / r.height;
            var pivot = rectTransform.pivot;
            if (spriteRatio > rectRatio)
            {
                float h = r.width / spriteRatio;
                return new Rect(r.x, r.y + (r.height - h) * pivot.y, r.width, h);
            }
            float w = r.height * spriteRatio;
            return new Rect(r.x + (r.width - w) * pivot.x, r.y, w, r.height);
        }

        Rect OuterUV()
        {
            var s = overrideSprite;
            if (s == null || s.texture == null || s.texture.width <= 0 || s.texture.height <= 0) return new Rect(0f, 0f, 1f, 1f);
            float tw = s.texture.width, th = s.texture.height;
            return new Rect(s.rect.x / tw, s.rect.y / th, s.rect.width / tw, s.rect.height / th);
        }

        static void Quad(VertexHelper vh, Vector2 min, Vector2 max, Color32 c, Vector2 uvMin, Vector2 uvMax)
        {
            int start = vh.currentVertCount;
            vh.AddVert(new Vector3(min.x, min.y), c, new Vector2(uvMin.x, uvMin.y));
            vh.AddVert(new Vector3(min.x, max.y), c, new Vector2(uvMin.x, uvMax.y));
            vh.AddVert(new Vector3(max.x, max.y), c, new Vector2(uvMax.x, uvMax.y));
            vh.AddVert(new Vector3(max.x, min.y), c, new Vector2(uvMax.x, uvMin.y));
            vh.AddTriangle(start, start + 1, start + 2);
            vh.AddTriangle(start + 2, start + 3, start);
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var uv = OuterUV();
            Color32 c = color;
            if (overrideSprite == null || m_Type == Type.Simple || m_Type == Type.Sliced)
            {
                var r = DrawingRect(m_PreserveAspect && m_Type == Type.Simple);
                Quad(vh, r.min, r.max, c, uv.min, uv.max);
            }
            else if (m_Type == Type.Tiled) GenerateTiled(vh, c, uv);
            else GenerateFilled(vh, c, uv);
        }

        void GenerateTiled(VertexHelper vh, Color32 c, Rect uv)
        {
            var r = GetPixelAdjustedRect();
            var s = overrideSprite;
            float tw = s.rect.width / pixelsPerUnit, th = s.rect.height / pixelsPerUnit;
            if (tw <= 0f || th <= 0f || r.width / tw * (r.height / th) > 10000f) { Quad(vh, r.min, r.max, c, uv.min, uv.max); return; }
            for (float y = r.yMin; y < r.yMax; y += th)
                for (float x = r.xMin; x < r.xMax; x += tw)
                {
                    float x2 = Mathf.Min(x + tw, r.xMax), y2 = Mathf.Min(y + th, r.yMax);
                    var uvMax = new Vector2(uv.xMin + uv.width * (x2 - x) / tw, uv.yMin + uv.height * (y2 - y) / th);
                    Quad(vh, new Vector2(x, y), new Vector2(x2, y2), c, uv.min, uvMax);
                }
        }

        void GenerateFilled(VertexHelper vh, Color32 c, Rect uv)
        {
            if (m_FillAmount < 0.001f) return;
            var r = DrawingRect(m_PreserveAspect);
            if (m_FillMethod == FillMethod.Horizontal || m_FillMethod == FillMethod.Vertical)
            {
                Vector2 min = r.min, max = r.max, uvMin = uv.min, uvMax = uv.max;
                if (m_FillMethod == FillMethod.Horizontal)
                {
                    float w = r.width * m_FillAmount, uw = uv.width * m_FillAmount;
                    if (m_FillOrigin == 1) { min.x = r.xMax - w; uvMin.x = uv.xMax - uw; }
                    else { max.x = r.xMin + w; uvMax.x = uv.xMin + uw; }
                }
                else
                {
                    float h = r.height * m_FillAmount, uh = uv.height * m_FillAmount;
                    if (m_FillOrigin == 1) { min.y = r.yMax - h; uvMin.y = uv.yMax - uh; }
                    else { max.y = r.yMin + h; uvMax.y = uv.yMin + uh; }
                }
                Quad(vh, min, max, c, uvMin, uvMax);
                return;
            }

            // Radial (fillOrigin as in the engine's Origin90/180/360 enums): a fan from the centre (rect centre, origin edge's middle or origin corner) over
            // the filled sector, clipped to the rect.
            float total, start;
            Vector2 center;
            int o = m_FillOrigin & 3;
            if (m_FillMethod == FillMethod.Radial360)
            {
                total = 360f; start = new[] { -90f, 0f, 90f, 180f }[o]; center = r.center;
            }
            else if (m_FillMethod == FillMethod.Radial180)
            {
                total = 180f; start = new[] { 180f, 90f, 0f, -90f }[o];
                center = new[] { new Vector2(r.center.x, r.yMin), new Vector2(r.xMin, r.center.y), new Vector2(r.center.x, r.yMax), new Vector2(r.xMax, r.center.y) }[o];
            }
            else
            {
                total = 90f; start = new[] { 90f, 0f, -90f, 180f }[o];
                center = new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMin) }[o];
            }
            float sweep = total * m_FillAmount;
            float a0 = m_FillClockwise ? start - sweep : start - total, a1 = a0 + sweep;
            var angles = new List<float> { a0 };
            foreach (var corner in new[] { r.min, new Vector2(r.xMin, r.yMax), r.max, new Vector2(r.xMax, r.yMin) })
            {
                var d = corner - center;
                if (d.sqrMagnitude < 1e-8f) continue;
                float a = (float)System.Math.Atan2(d.y, d.x) * Mathf.Rad2Deg;
                while (a <= a0) a += 360f;
                while (a - 360f > a0) a -= 360f;
                if (a < a1) angles.Add(a);
            }
            angles.Add(a1);
            angles.Sort();
            int centerIndex = vh.currentVertCount;
            vh.AddVert(center, c, UVAt(center, r, uv));
            for (int i = 0; i < angles.Count; i++)
            {
                var p = Boundary(center, angles[i], r);
                vh.AddVert(p, c, UVAt(p, r, uv));
                if (i > 0) vh.AddTriangle(centerIndex, centerIndex + i + 1, centerIndex + i);
            }
        }

        static Vector2 UVAt(Vector2 p, Rect r, Rect uv)
        {
            return new Vector2(uv.xMin + uv.width * (p.x - r.xMin) / r.width, uv.yMin + uv.height * (p.y - r.yMin) / r.height);
        }

        static Vector2 Boundary(Vector2 center, float angle, Rect r)
        {
            float rad = angle * Mathf.Deg2Rad, dx = Mathf.Cos(rad), dy = Mathf.Sin(rad);
            float t = float.MaxValue;
            if (dx > 1e-6f) t = Mathf.Min(t, (r.xMax - center.x) / dx);
            if (dx < -1e-6f) t = Mathf.Min(t, (r.xMin - center.x) / dx);
            if (dy > 1e-6f) t = Mathf.Min(t, (r.yMax - center.y) / dy);
            if (dy < -1e-6f) t = Mathf.Min(t, (r.yMin - center.y) / dy);
            if (t == float.MaxValue) t = 0f;
            return new Vector2(center.x + dx * t, center.y + dy * t);
        }
    }
}
