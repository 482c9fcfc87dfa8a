// Stand-in for UnityEngine.TextGenerator (engine not available): lays text out with fixed metrics in
// place of font glyphs. A character advances half the font size (a full one for CJK and other wide
// characters), a line is round(1.15 * size) high and lines are lineSpacing times that apart. Rich text
// tags (b, i, color, size, material, quad) take no room but keep their characters; a quad takes
// size * width. Like the engine it gives one character info and four vertices (top-left, top-right,
// bottom-right, bottom-left) for every character of the string plus one at its end, in pixels
// (units times scaleFactor) relative to the pivot of the generation extents.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public sealed class TextGenerator
    {
        readonly List<UIVertex> vertList = new List<UIVertex>();
        readonly List<UICharInfo> charList = new List<UICharInfo>();
        readonly List<UILineInfo> lineList = new List<UILineInfo>();

        public IList<UIVertex> verts { get { return vertList.AsReadOnly(); } }
        public IList<UICharInfo> characters { get { return charList.AsReadOnly(); } }
        public IList<UILineInfo> lines { get { return lineList.AsReadOnly(); } }
        public Rect rectExtents { get; private set; }

        public bool Populate(string str, TextGenerationSettings settings)
        {
            // Every call lays the text out again and reports success. Unity's generator skips the
            // work when the string and settings are unchanged, and returns false when generation
            // fails.
            Generate(str ?? "", settings);
            return true;
        }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            settings.horizontalOverflow = HorizontalWrapMode.Overflow;
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            settings.updateBounds = true;
            Populate(str, settings);
            return rectExtents.width;
        }
        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            settings.updateBounds = true;
            Populate(str, settings);
            return rectExtents.height;
        }

        struct Glyph { public float advance, size, quadHeight; public bool tag, quad; public Color32 color; }
        struct Line { public int start, end; public float width, height; public bool wrapped; }

        static readonly Regex tagRegex = new Regex(@"\G<(/?)(b|i|color|size|material|quad)(=[^>]*)?((?:\s+\w+=[^\s>]+)*)\s*/?>", RegexOptions.IgnoreCase);
        static readonly Regex attrRegex = new Regex(@"(\w+)=([^\s/>]+)");

        static bool IsWide(char c)
        {
            return (c >= 0x1100 && c <= 0x115F) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) ||
                   (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6);
        }
        static float LineHeightFor(float size) { return UI.AxisUtil.Round(size * 1.15f); }

        static Glyph[] Measure(string s, float basePx, float scale, bool rich, Color32 baseColor)
        {
            var g = new Glyph[s.Length];
            var sizes = new Stack<float>();
            var colors = new Stack<Color32>();
            float px = basePx;
            var color = baseColor;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                Match m;
                if (rich && c == '<' && (m = tagRegex.Match(s, i)).Success)
                {
                    bool close = m.Groups[1].Value == "/";
                    string name = m.Groups[2].Value.ToLowerInvariant();
                    string value = m.Groups[3].Value.Length > 0 ? m.Groups[3].Value.Substring(1).Trim('"', '\'') : "";
                    for (int k = 0; k < m.Length; k++) g[i + k] = new Glyph { tag = true, size = px, color = color };
                    float f;
                    if (name == "size")
                    {
                        if (close) { if (sizes.Count > 0) px = sizes.Pop(); }
                        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) { sizes.Push(px); px = f * scale; }
                    }
                    else if (name == "color")
                    {
                        if (close) { if (colors.Count > 0) color = colors.Pop(); }
                        else { colors.Push(color); color = ParseColor(value, color); }
                    }
                    else if (name == "quad")
                    {
                        float qs = px, qw = 1f;
                        foreach (Match a in attrRegex.Matches(m.Groups[4].Value))
                        {
                            var key = a.Groups[1].Value.ToLowerInvariant();
                            if (key == "size" && float.TryParse(a.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) qs = f * scale;
                            if (key == "width" && float.TryParse(a.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) qw = f;
                        }
                        g[i] = new Glyph { quad = true, advance = qs * qw, size = qs, quadHeight = qs, color = color };
                    }
                    i += m.Length - 1;
                    continue;
                }
                float adv = c == '\n' || c == '\r' ? 0f : c == '\t' ? px * 2f : IsWide(c) ? px : px * 0.5f;
                g[i] = new Glyph { advance = adv, size = px, color = color };
            }
            return g;
        }

        static Color32 ParseColor(string v, Color32 fallback)
        {
            // Only these six names and #rrggbb or #rrggbbaa are understood; any other value keeps
            // the enclosing color. Unity's rich text accepts more color names.
            switch (v.ToLowerInvariant())
            {
                case "white": return new Color32(255, 255, 255, 255);
                case "black": return new Color32(0, 0, 0, 255);
                case "red": return new Color32(255, 0, 0, 255);
                case "green": return new Color32(0, 128, 0, 255);
                case "blue": return new Color32(0, 0, 255, 255);
                case "yellow": return new Color32(255, 255, 0, 255);
            }
            if (v.StartsWith("#") && (v.Length == 7 || v.Length == 9))
            {
                uint n;
                if (uint.TryParse(v.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out n))
                {
                    if (v.Length == 7) n = (n << 8) | 0xFF;
                    return new Color32((byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n);
                }
            }
            return fallback;
        }

        // Breaks the text into lines: at newlines, and when wrapping, before the word (or wide
        // character) that would pass maxWidth.
        static List<Line> BreakLines(string s, Glyph[] g, float basePx, bool wrap, float maxWidth)
        {
            var lines = new List<Line>();
            int start = 0, lastBreak = -1;
            float x = 0f;
            for (int i = 0; i <= s.Length; i++)
            {
                if (i == s.Length || s[i] == '\n')
                {
                    lines.Add(new Line { start = start, end = i == s.Length ? i : i + 1 });
                    start = i + 1; x = 0f; lastBreak = -1;
                    continue;
                }
                char c = s[i];
                float adv = g[i].advance;
                if (wrap && adv > 0f && c != ' ' && x > 0f && x + adv > maxWidth + 0.001f)
                {
                    int b = lastBreak > start ? lastBreak : i;
                    lines.Add(new Line { start = start, end = b, wrapped = true });
                    start = b; x = 0f; lastBreak = -1;
                    i = b - 1;
                    continue;
                }
                if (!g[i].tag && IsWide(c) && i > start) lastBreak = i;
                x += adv;
                if (c == ' ' || (!g[i].tag && IsWide(c))) lastBreak = i + 1;
            }
            for (int k = 0; k < lines.Count; k++)
            {
                var l = lines[k];
                float w = 0f, size = 0f;
                for (int i = l.start; i < l.end && i < s.Length; i++)
                {
                    w += g[i].advance;
                    if (!g[i].tag || g[i].quad) size = Mathf.Max(size, g[i].size);
                }
                for (int i = l.end - 1; l.wrapped && i >= l.start && s[i] == ' '; i--) w -= g[i].advance;
                l.width = w;
                l.height = LineHeightFor(size > 0f ? size : basePx);
                lines[k] = l;
            }
            return lines;
        }

        static float BlockHeight(List<Line> lines, float spacing)
        {
            float h = 0f;
            for (int i = 0; i < lines.Count; i++) h += i < lines.Count - 1 ? lines[i].height * spacing : lines[i].height;
            return h;
        }

        void Generate(string s, TextGenerationSettings st)
        {
            vertList.Clear(); charList.Clear(); lineList.Clear();
            float scale = st.scaleFactor > 0f ? st.scaleFactor : 1f;
            float spacing = st.lineSpacing != 0f ? st.lineSpacing : 1f;
            float w = st.generationExtents.x * scale, h = st.generationExtents.y * scale;
            bool wrap = st.horizontalOverflow == HorizontalWrapMode.Wrap && w > 0f;
            int size = st.fontSize > 0 ? st.fontSize : 14;
            Glyph[] g;
            List<Line> lines;
            if (st.resizeTextForBestFit && w > 0f && h > 0f)
            {
                size = Mathf.Max(st.resizeTextMaxSize, st.resizeTextMinSize);
                while (true)
                {
                    g = Measure(s, size * scale, scale, st.richText, st.color);
                    lines = BreakLines(s, g, size * scale, wrap, w);
                    bool fits = BlockHeight(lines, spacing) <= h;
                    foreach (var l in lines) if (l.width > w + 0.001f) fits = false;
                    if (fits || size <= st.resizeTextMinSize) break;
                    size--;
                }
            }
            else
            {
                g = Measure(s, size * scale, scale, st.richText, st.color);
                lines = BreakLines(s, g, size * scale, wrap, w);
            }

            int shownCount = lines.Count;
            if (st.verticalOverflow == VerticalWrapMode.Truncate && h > 0f)
                while (shownCount > 0 && BlockHeight(lines.GetRange(0, shownCount), spacing) > h + 0.001f) shownCount--;
            float blockH = BlockHeight(lines.GetRange(0, shownCount), spacing);
            int anchor = (int)st.textAnchor;
            float hAlign = (anchor % 3) * 0.5f, vAlign = (anchor / 3) * 0.5f;
            float left = -st.pivot.x * w, top = (1f - st.pivot.y) * h;
            float lineTop = top - (h - blockH) * vAlign;
            float minX = float.MaxValue, maxX = float.MinValue;
            var cursor = new Vector2(left, lineTop);
            for (int li = 0; li < lines.Count; li++)
            {
                var l = lines[li];
                bool shown = li < shownCount;
                float x = left + (w - l.width) * hAlign;
                float bottom = lineTop - l.height;
                if (shown)
                {
                    lineList.Add(new UILineInfo { startCharIdx = l.start, height = (int)l.height, topY = lineTop, leading = 0f });
                    minX = Mathf.Min(minX, x); maxX = Mathf.Max(maxX, x + l.width);
                }
                for (int i = l.start; i < l.end && i < s.Length; i++)
                {
                    var gl = g[i];
                    bool drawn = shown && (gl.advance > 0f || gl.quad);
                    float glyphTop = gl.quad ? bottom + gl.quadHeight : bottom + LineHeightFor(gl.size);
                    AddChar(x, lineTop, gl.advance, drawn ? glyphTop : bottom, bottom, drawn ? gl.advance : 0f, gl.color);
                    x += gl.advance;
                }
                cursor = new Vector2(x, lineTop);
                if (li < lines.Count - 1) lineTop -= l.height * spacing;
            }
            AddChar(cursor.x, cursor.y, 0f, cursor.y - LineHeightFor(size * scale), cursor.y - LineHeightFor(size * scale), 0f, st.color);
            if (s.Length == 0 || lineList.Count == 0) rectExtents = new Rect(0f, 0f, 0f, 0f);
            else
            {
                rectExtents = new Rect(minX, lineList[0].topY - blockH, maxX - minX, blockH);
            }
        }

        // One character: its info (cursor at the top-left of its place on the line) and its quad; a
        // character that draws nothing gets a quad of no area at its place on the bottom of the line.
        void AddChar(float x, float lineTop, float advance, float top, float bottom, float width, Color32 color)
        {
            charList.Add(new UICharInfo { cursorPos = new Vector2(x, lineTop), charWidth = advance });
            var v = UIVertex.simpleVert;
            v.color = color;
            v.position = new Vector3(x, top); v.uv0 = new Vector2(0f, 1f); vertList.Add(v);
            v.position = new Vector3(x + width, top); v.uv0 = new Vector2(1f, 1f); vertList.Add(v);
            v.position = new Vector3(x + width, bottom); v.uv0 = new Vector2(1f, 0f); vertList.Add(v);
            v.position = new Vector3(x, bottom); v.uv0 = new Vector2(0f, 0f); vertList.Add(v);
        }
    }
}
