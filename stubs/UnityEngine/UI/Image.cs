// Stand-in for UnityEngine.UI.Image (engine not available): sprite, type and aspect settings, native and
// preferred sizes from the sprite; its mesh is Graphic's quad (nothing is drawn).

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
        /// <summary>
        /// Unity gives sliced and tiled images the sprite's border size instead; here every type
        /// uses the full sprite.
        /// </summary>
        public virtual float preferredWidth { get { var s = overrideSprite; return s == null ? 0f : s.rect.width / pixelsPerUnit; } }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float preferredHeight { get { var s = overrideSprite; return s == null ? 0f : s.rect.height / pixelsPerUnit; } }
        public virtual float flexibleHeight { get { return -1f; } }
        public virtual int layoutPriority { get { return 0; } }

        /// <summary>
        /// Every point is accepted here; Unity's Image rejects points where the sprite's alpha is
        /// below alphaHitTestMinimumThreshold, when that threshold is above zero.
        /// </summary>
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            return true;
        }
    }
}
