// Stand-in for UnityEngine.UI.Image (engine not available): sprite, type and aspect settings; the mesh
// is the sprite's quad, as the engine builds a simple image (sprites carry no borders here, so sliced
// draws as simple).

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ICanvasRaycastFilter, ILayoutElement
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }

        Sprite m_Sprite, m_OverrideSprite;
        Type m_Type = Type.Simple;
        bool m_PreserveAspect;

        public Sprite sprite { get { return m_Sprite; } set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { if (m_OverrideSprite == value) return; m_OverrideSprite = value; SetAllDirty(); }
        }
        public Type type { get { return m_Type; } set { if (m_Type != value) { m_Type = value; SetVerticesDirty(); } } }
        public bool preserveAspect { get { return m_PreserveAspect; } set { if (m_PreserveAspect != value) { m_PreserveAspect = value; SetVerticesDirty(); } } }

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
            return true;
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
            var r = DrawingRect(m_PreserveAspect && m_Type == Type.Simple);
            Quad(vh, r.min, r.max, color, uv.min, uv.max);
        }
    }
}
