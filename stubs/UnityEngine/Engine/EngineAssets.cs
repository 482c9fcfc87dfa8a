// Stand-in for the engine's asset import of the types written in this folder (engine not available):
// turns a resource or bundle file into a Shader (.shader), Material (.mat), AudioClip (.wav/.ogg/.mp3),
// AnimationClip (.anim) or RuntimeAnimatorController (.controller) named after the file; null for others.
// Meant to be called by the core asset reader before it falls back to a TextAsset.
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    internal static class EngineAssets
    {
        internal static Object Read(string fileName, byte[] data)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(fileName);
            string text = data == null ? "" : System.Text.Encoding.UTF8.GetString(data);
            switch (ext)
            {
                case ".shader":
                    {
                        var m = Regex.Match(text, "Shader\\s+\"([^\"]+)\"");
                        return Shader.Register(m.Success ? m.Groups[1].Value : name);
                    }
                case ".mat":
                    {
                        var m = Regex.Match(text, "shader:\\s*(.+)", RegexOptions.IgnoreCase);
                        var shader = (m.Success ? Shader.Find(m.Groups[1].Value.Trim().Trim('"')) : null) ?? Shader.Find("Standard");
                        return new Material(shader) { name = name };
                    }
                case ".wav": case ".ogg": case ".mp3":
                    return AudioClip.FromFile(name, data ?? new byte[0]);
                case ".anim":
                    {
                        var m = Regex.Match(text, "length:\\s*([0-9.]+)", RegexOptions.IgnoreCase);
                        float len;
                        return new AnimationClip { name = name, length = m.Success && float.TryParse(m.Groups[1].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out len) ? len : 1f };
                    }
                case ".controller":
                    return new RuntimeAnimatorController { name = name };
            }
            return null;
        }
    }
}
