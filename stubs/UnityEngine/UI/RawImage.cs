// Stand-in for UnityEngine.UI.RawImage (engine not available): a texture with a uv rect, drawn (not
// really) as one quad.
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
        public override Texture mainTexture { get { return m_Texture != null ? m_Texture : s_WhiteTexture; } }

        public override void SetNativeSize()
        {
            var tex = mainTexture;
            if (tex == null) return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(AxisUtil.Round(tex.width * m_UVRect.width), AxisUtil.Round(tex.height * m_UVRect.height));
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var r = GetPixelAdjustedRect();
            Color32 c = color;
            var uv = m_UVRect;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(uv.xMin, uv.yMin));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(uv.xMin, uv.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(uv.xMax, uv.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(uv.xMax, uv.yMin));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }
}
