// Stand-in for the text types of the engine (engine not available): Font (no glyph data: the text
// generator uses fixed metrics), the text enums, UIVertex, UILineInfo, UICharInfo and
// TextGenerationSettings.
using System;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    [Serializable]
    public struct UIVertex
    {
        /// <summary>
        /// Only position, normal, color and uv0 are kept; Unity's UIVertex also carries a tangent
        /// and further UV channels.
        /// </summary>
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;

        public static UIVertex simpleVert = new UIVertex
        {
            position = Vector3.zero,
            normal = new Vector3(0f, 0f, -1f),
            color = new Color32(255, 255, 255, 255),
            uv0 = Vector2.zero,
        };
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
        public float leading;
    }

    public struct UICharInfo
    {
        public Vector2 cursorPos;
        public float charWidth;
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public TextAnchor textAnchor;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool updateBounds;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
    }
}
