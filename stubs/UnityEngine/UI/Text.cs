// Stand-in for UnityEngine.UI.Text (engine not available): keeps the string and the font settings,
// measures its preferred size and builds its mesh (four vertices a character) with the TextGenerator
// stand-in's fixed metrics; a missing Font does not stop it.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] protected string m_Text = "";
        Font m_Font;
        int m_FontSize = 14;
        float m_LineSpacing = 1f;
        bool m_RichText = true;
        TextAnchor m_Alignment = TextAnchor.UpperLeft;
        bool m_BestFit;
        int m_MinSize = 10, m_MaxSize = 40;
        HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
        TextGenerator m_TextCache, m_TextCacheForLayout;

        internal override void OnCloned() { base.OnCloned(); m_TextCache = null; m_TextCacheForLayout = null; }

        public TextGenerator cachedTextGenerator { get { return m_TextCache ?? (m_TextCache = new TextGenerator()); } }
        public TextGenerator cachedTextGeneratorForLayout { get { return m_TextCacheForLayout ?? (m_TextCacheForLayout = new TextGenerator()); } }

        void Changed() { SetVerticesDirty(); SetLayoutDirty(); }

        public Font font { get { return m_Font; } set { if (m_Font == value) return; m_Font = value; SetAllDirty(); } }
        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text)) return;
                    m_Text = "";
                    // Emptying the text also marks the layout dirty here; Unity's Text marks only
                    // the vertices dirty in that case.
                    Changed();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    Changed();
                }
            }
        }
        public bool supportRichText { get { return m_RichText; } set { if (m_RichText != value) { m_RichText = value; Changed(); } } }
        public bool resizeTextForBestFit { get { return m_BestFit; } set { if (m_BestFit != value) { m_BestFit = value; Changed(); } } }
        public int resizeTextMinSize { get { return m_MinSize; } set { if (m_MinSize != value) { m_MinSize = value; Changed(); } } }
        public int resizeTextMaxSize { get { return m_MaxSize; } set { if (m_MaxSize != value) { m_MaxSize = value; Changed(); } } }
        public TextAnchor alignment { get { return m_Alignment; } set { if (m_Alignment != value) { m_Alignment = value; Changed(); } } }
        public int fontSize { get { return m_FontSize; } set { if (m_FontSize != value) { m_FontSize = value; Changed(); } } }
        public HorizontalWrapMode horizontalOverflow { get { return m_HorizontalOverflow; } set { if (m_HorizontalOverflow != value) { m_HorizontalOverflow = value; Changed(); } } }
        public VerticalWrapMode verticalOverflow { get { return m_VerticalOverflow; } set { if (m_VerticalOverflow != value) { m_VerticalOverflow = value; Changed(); } } }
        public float lineSpacing { get { return m_LineSpacing; } set { if (m_LineSpacing != value) { m_LineSpacing = value; Changed(); } } }

        public float pixelsPerUnit
        {
            get
            {
                var c = canvas;
                // Always the canvas scale factor, or 1 with no canvas; Unity's Text returns a
                // ratio of font sizes instead when its font is not dynamic.
                return c != null ? c.scaleFactor : 1f;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings
            {
                generationExtents = extents,
                font = m_Font,
                fontSize = m_FontSize,
                resizeTextMinSize = m_MinSize,
                resizeTextMaxSize = m_MaxSize,
                textAnchor = m_Alignment,
                scaleFactor = pixelsPerUnit,
                color = color,
                pivot = rectTransform.pivot,
                richText = m_RichText,
                lineSpacing = m_LineSpacing,
                resizeTextForBestFit = m_BestFit,
                updateBounds = false,
                horizontalOverflow = m_HorizontalOverflow,
                verticalOverflow = m_VerticalOverflow,
            };
        }

        // The generator's quads in local units; its closing quad (at the end of the string) is left out.
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
            var gen = cachedTextGenerator;
            gen.Populate(text, GetGenerationSettings(rectTransform.rect.size));
            var verts = gen.verts;
            // Unlike Unity's Text, no pixel-rounding offset is added to the quads before they are
            // copied.
            float unitsPerPixel = 1f / pixelsPerUnit;
            int count = verts.Count - 4;
            var quad = new UIVertex[4];
            for (int i = 0; i < count; i++)
            {
                int k = i & 3;
                quad[k] = verts[i];
                quad[k].position = quad[k].position * unitsPerPixel;
                if (k == 3) toFill.AddUIVertexQuad(quad);
            }
        }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return 0f; } }
        public virtual float preferredWidth
        {
            get { return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
        }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float preferredHeight
        {
            get { return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(rectTransform.rect.size.x, 0f))) / pixelsPerUnit; }
        }
        public virtual float flexibleHeight { get { return -1f; } }
        public virtual int layoutPriority { get { return 0; } }
    }
}
