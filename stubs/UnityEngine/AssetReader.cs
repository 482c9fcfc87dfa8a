// Part of the Unity engine stand-in: turns a resource file into the asset Unity would give for it.
// Text files give TextAsset, images Texture2D or Sprite, and a prefab placeholder (.prefab, XML:
// <GameObject name=".."><Component type="UnityEngine.Canvas" field="value"/><GameObject name="child"/></GameObject>)
// gives a GameObject asset holding just those children and components. In a bundle, a component field that
// is an array of an asset type names other assets of the same bundle: list="Main.lua,Other.lua".
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    internal static class AssetReader
    {
        static readonly string[] imageExts = { ".png", ".jpg", ".jpeg", ".tga" };

        internal static Object Read(string fileName, byte[] data, Type type, Func<string, Type, Object> loadAsset = null)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(fileName);
            // The font is made from the file name only and the file's bytes are not read, unlike
            // Unity, which builds the font from the font data.
            if (ext == ".ttf" || ext == ".otf") return new Font(name);
            if (ext == ".prefab") return ReadPrefab(data, loadAsset);
            if (imageExts.Contains(ext))
            {
                var tex = new Texture2D(2, 2) { name = name };
                // The image is not decoded, so a texture or sprite from a bundle or resource has
                // the image's size but blank pixels, unlike Unity, where it holds the imported
                // image.
                tex.LoadImage(data);
                if (type == typeof(Sprite)) return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                return tex;
            }
            return EngineAssets.Read(fileName, data) ?? new TextAsset(name, data);
        }

        internal static bool Fits(Object asset, Type type) { return type == null || type.IsInstanceOfType(asset); }

        static GameObject ReadPrefab(byte[] data, Func<string, Type, Object> loadAsset)
        {
            using (var ms = new MemoryStream(data))
            {
                var root = XDocument.Load(ms).Root;
                var go = new GameObject((string)root.Attribute("name") ?? "Prefab");
                go.MarkAsset();
                Fill(go, root, loadAsset);
                return go;
            }
        }

        static void Fill(GameObject go, XElement el, Func<string, Type, Object> loadAsset)
        {
            foreach (var child in el.Elements())
            {
                if (child.Name.LocalName == "GameObject")
                {
                    var c = new GameObject((string)child.Attribute("name") ?? "GameObject");
                    c.transform.SetParent(go.transform, false);
                    Fill(c, child, loadAsset);
                }
                else if (child.Name.LocalName == "Component")
                {
                    var type = FindType((string)child.Attribute("type"));
                    var comp = go.GetComponent(type) ?? go.AddComponent(type);
                    foreach (var a in child.Attributes().Where(a => a.Name.LocalName != "type")) Set(comp, a.Name.LocalName, a.Value, loadAsset);
                }
            }
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(name, false);
                if (t != null) return t;
            }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                var t = types.FirstOrDefault(x => x.Name == name);
                if (t != null) return t;
            }
            throw new TypeLoadException("No component type " + name);
        }

        static void Set(object target, string member, string value, Func<string, Type, Object> loadAsset)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(member, flags);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, loadAsset)); return; }
                var p = t.GetProperty(member, flags);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, loadAsset), null); return; }
            }
        }

        static object Convert(string value, Type type, Func<string, Type, Object> loadAsset)
        {
            if (loadAsset != null && type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                var names = value.Split(',');
                var assets = Array.CreateInstance(type.GetElementType(), names.Length);
                for (int i = 0; i < names.Length; i++) assets.SetValue(loadAsset(names[i].Trim(), type.GetElementType()), i);
                return assets;
            }
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                var n = value.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                return type == typeof(Vector2) ? (object)new Vector2(n[0], n[1]) : new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
