// Stand-in for Unity's materials, shaders and render textures (engine not available): materials keep
// their property values (colors, vectors, floats, textures) by name, so what is set reads back;
// Shader.Find knows Unity's built-in shader names and every shader loaded or made so far; render
// textures keep their size and format and are pooled by GetTemporary. Nothing is drawn, so Blit does nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        static readonly string[] builtin =
        {
            "Standard", "Standard (Specular setup)", "Diffuse", "Specular", "Legacy Shaders/Diffuse", "Mobile/Diffuse",
            "Unlit/Texture", "Unlit/Color", "Unlit/Transparent", "Unlit/Transparent Cutout", "Sprites/Default",
            "UI/Default", "UI/Default Font", "Particles/Additive", "Particles/Alpha Blended", "Skybox/Procedural",
            "Hidden/InternalErrorShader",
        };

        Shader(string name) { this.name = name; }

        // A shader available from now on to Shader.Find (as a shader loaded from a bundle is).
        internal static Shader Register(string name)
        {
            Shader s;
            if (!known.TryGetValue(name, out s) || s == null) known[name] = s = new Shader(name);
            return s;
        }

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            if (known.TryGetValue(name, out s) && s != null) return s;
            return Array.IndexOf(builtin, name) >= 0 ? Register(name) : null;
        }

        /// <summary>
        /// Does nothing in this stub, since there is no graphics device; Unity's call loads and
        /// prewarms every shader.
        /// </summary>
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        sealed class Props
        {
            public Material owner;
            public Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
            public Props Copy(Material to)
            {
                return new Props { owner = to, vectors = new Dictionary<string, Vector4>(vectors), floats = new Dictionary<string, float>(floats), textures = new Dictionary<string, Texture>(textures) };
            }
        }

        Props props;
        internal Object instanceOwner;

        public Material(Shader shader)
        {
            if (shader == null) throw new ArgumentNullException("shader");
            this.shader = shader;
            props = new Props { owner = this };
        }
        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException("source");
            shader = source.shader;
            name = source.name;
            props = source.P.Copy(this);
        }

        // Instantiate copies a material member by member; the values are split off on first use.
        Props P { get { if (props.owner != this) props = props.Copy(this); return props; } }

        public Shader shader { get; set; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        /// <summary>
        /// True here only for a property already set on this material or copied from its source,
        /// unlike Unity, which answers from the properties the shader declares, whether set or not.
        /// </summary>
        public bool HasProperty(string name) { var p = P; return p.vectors.ContainsKey(name) || p.floats.ContainsKey(name) || p.textures.ContainsKey(name); }

        public void SetColor(string name, Color value) { P.vectors[name] = new Vector4(value.r, value.g, value.b, value.a); }
        public Color GetColor(string name) { Vector4 v; return P.vectors.TryGetValue(name, out v) ? new Color(v.x, v.y, v.z, v.w) : new Color(0f, 0f, 0f, 0f); }

        public void SetVector(string name, Vector4 value) { P.vectors[name] = value; }

        public void SetFloat(string name, float value) { P.floats[name] = value; }

        public void SetTexture(string name, Texture value) { P.textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return P.textures.TryGetValue(name, out t) ? t : null; }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGB2101010 = 8, DefaultHDR = 9 }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> pool = new List<RenderTexture>();

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width; this.height = height; this.depth = depth; this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }

        /// <summary>
        /// Allocates nothing and always returns true in this stub; Unity's Create makes the GPU
        /// resource and returns false when that fails.
        /// </summary>
        public bool Create() { return true; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            var rt = pool.Find(t => !t.destroyed && t.width == width && t.height == height && t.depth == depthBuffer && t.format == format);
            if (rt != null) { pool.Remove(rt); return rt; }
            rt = new RenderTexture(width, height, depthBuffer, format) { name = "TempBuffer " + width + "x" + height };
            rt.Create();
            return rt;
        }
        /// <summary>
        /// A released texture stays in this stub's pool until GetTemporary takes it again, whereas
        /// Unity frees temporary textures that stay unused for a few frames.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !pool.Contains(temp)) pool.Add(temp);
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
    }
}
