// Stand-in for UnityEngine.UI.RawImage (engine not available): a texture with a uv rect; its mesh is
// Graphic's quad (nothing is drawn).
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        Texture m_Texture;
        Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get { return m_Texture; }
            set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); SetMaterialDirty(); }
        }
        public Rect uvRect
        {
            get { return m_UVRect; }
            set
            {
                if (m_UVRect.x == value.x && m_UVRect.y == value.y && m_UVRect.width == value.width && m_UVRect.height == value.height) return;
                m_UVRect = value;
                SetVerticesDirty();
            }
        }
        /// <summary>
        /// Unity falls back to the material's main texture before the white one; this stub goes
        /// straight to white.
        /// </summary>
        public override Texture mainTexture { get { return m_Texture != null ? m_Texture : s_WhiteTexture; } }

        public override void SetNativeSize()
        {
            var tex = mainTexture;
            if (tex == null) return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(AxisUtil.Round(tex.width * m_UVRect.width), AxisUtil.Round(tex.height * m_UVRect.height));
        }
    }
}
