/*
 * Plain data structs: a URL region holding two indices and a bounding rectangle by corners, and
 * per-line maximum heights with a bold flag.
 */
using UnityEngine;
using Zero.Utils;
using UnityEngine.UI;

namespace UguiExtensions
{
    public struct UrlRegion
    {
        public string url;
        public int verticeIndex;
        public int urlIndex;
        public Vector2 bottomLeft;
        public Vector2 topRight;

    }
    public struct LineInfo
    {
        public int maxEmojiHeight;
        public int maxTextHeight;
        public bool hasBold;
    }
}
