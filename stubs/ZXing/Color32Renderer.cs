// Replacement for the renderer of ZXing.Net's Unity build (absent: the net48 package renders to
// System.Drawing): turns an encoded BitMatrix into Unity Color32 pixels, one per module pixel, in
// Texture2D order (row 0 at the bottom), so that SetPixels32 shows the code upright.
using UnityEngine;
using ZXing.Common;

namespace ZXing.Rendering
{
    public class Color32Renderer : IBarcodeRenderer<Color32[]>
    {
        static readonly Color32 Foreground = new Color32(0, 0, 0, 255), Background = new Color32(255, 255, 255, 255);

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            int w = matrix.Width, h = matrix.Height;
            var pixels = new Color32[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    pixels[y * w + x] = matrix[x, h - 1 - y] ? Foreground : Background;
            return pixels;
        }
    }
}
