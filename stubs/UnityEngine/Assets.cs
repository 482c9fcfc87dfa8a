// Stand-in for Unity's asset types (engine not available): TextAsset, Texture, Texture2D, Sprite.
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12 }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        bool mipChain;
        public TextureFormat format { get; private set; }

        /// <summary>
        /// This constructor makes a texture without mipmaps, so GetPixels32 accepts only level 0;
        /// Unity's two-argument constructor makes an RGBA32 texture with a full mipmap chain.
        /// </summary>
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format; mipChain = mipmap;
            pixels = new Color[width * height];
        }

        static Texture2D white;
        public static Texture2D whiteTexture
        {
            get
            {
                if (white == null) { white = new Texture2D(4, 4); for (int i = 0; i < 16; i++) white.pixels[i] = Color.white; }
                return white;
            }
        }

        /// Reads the size from PNG or JPEG data; the pixels are not decoded (nothing is drawn).
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == (byte)'P')
            {
                width = BigEndian(data, 16); height = BigEndian(data, 20);
            }
            else if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3) { height = (data[i + 5] << 8) | data[i + 6]; width = (data[i + 7] << 8) | data[i + 8]; break; }
                    i += 2 + len;
                }
            }
            else return false;
            pixels = new Color[width * height];
            return true;
        }
        static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }

        byte[] Rgba()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
                }
            return data;
        }

        byte[] Encode(Action<StbImageWriteSharp.ImageWriter, byte[], System.IO.Stream> write)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                write(new StbImageWriteSharp.ImageWriter(), Rgba(), ms);
                return ms.ToArray();
            }
        }

        public byte[] EncodeToPNG() { return Encode((w, d, s) => w.WritePng(d, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, s)); }
        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int quality) { return Encode((w, d, s) => w.WriteJpg(d, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, s, quality)); }

        /// Copies a region of the screen; nothing is drawn, so the screen is black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 1f));
        }

        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public void SetPixels32(Color32[] colors) { pixels = Array.ConvertAll(colors, c => (Color)c); }

        // A mip level is the texture halved `miplevel` times (each side at least 1), every pixel the mean of
        // the block it covers; a texture made without mipmaps has level 0 only.
        public Color32[] GetPixels32(int miplevel)
        {
            int levels = mipChain ? (int)Math.Floor(Math.Log(Math.Max(width, height), 2)) + 1 : 1;
            if (miplevel < 0 || miplevel >= levels) throw new ArgumentException("Invalid mip level " + miplevel + " (the texture has " + levels + ")");
            int w = Math.Max(1, width >> miplevel), h = Math.Max(1, height >> miplevel), bw = width / w, bh = height / h;
            var result = new Color32[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    float r = 0, g = 0, b = 0, a = 0, n = bw * bh;
                    for (int j = 0; j < bh; j++)
                        for (int i = 0; i < bw; i++) { var c = pixels[(y * bh + j) * width + x * bw + i]; r += c.r; g += c.g; b += c.b; a += c.a; }
                    result[y * w + x] = new Color(r / n, g / n, b / n, a / n);
                }
            return result;
        }
        /// <summary>
        /// Apply does nothing here, unlike Unity, which uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        /// <summary>
        /// The bounds assume 100 pixels per unit and are always centred on the origin, whatever the
        /// pivot; in Unity the pivot shifts the bounds, so only a centre pivot gives this result.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f)); } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
    }
}
