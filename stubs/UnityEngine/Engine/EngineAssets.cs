// Stand-in for the engine's asset import of the types written in this folder (engine not available):
// turns a resource or bundle file into a Shader (.shader), Material (.mat), AudioClip (.wav) or
// RuntimeAnimatorController (.controller) named after the file; null for others.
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
                case ".wav":
                    return AudioClip.FromFile(name, data ?? new byte[0]);
                case ".controller":
                    return new RuntimeAnimatorController { name = name };
            }
            return null;
        }
    }
}
