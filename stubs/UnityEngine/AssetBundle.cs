// Stand-in for UnityEngine.AssetBundle (engine not available): a bundle is a zip of its asset files,
// the first entry being its main asset; assets are read as Resources reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();
        bool unloaded;

        AssetBundle(byte[] data)
        {
            using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                foreach (var e in zip.Entries)
                {
                    if (e.FullName.EndsWith("/")) continue;
                    using (var s = e.Open())
                    using (var ms = new MemoryStream())
                    {
                        s.CopyTo(ms);
                        entries.Add(new KeyValuePair<string, byte[]>(e.FullName, ms.ToArray()));
                    }
                }
        }

        internal static AssetBundle FromBytes(byte[] data, string name)
        {
            try { return new AssetBundle(data) { name = name }; }
            catch (InvalidDataException) { Debug.LogError("Failed to decompress data for the AssetBundle '" + name + "'."); return null; }
        }

        public static AssetBundle LoadFromMemory(byte[] binary) { return FromBytes(binary, ""); }

        static bool Matches(string entry, string name)
        {
            name = name.Replace('\\', '/');
            return string.Equals(entry, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileNameWithoutExtension(entry), name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase);
        }

        void CheckLoaded() { if (unloaded) throw new InvalidOperationException("AssetBundle " + name + " was unloaded"); }

        public string[] GetAllAssetNames() { return entries.Select(e => e.Key.ToLowerInvariant()).ToArray(); }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type)
        {
            CheckLoaded();
            foreach (var e in entries.Where(e => Matches(e.Key, name)))
            {
                var asset = AssetReader.Read(e.Key, e.Value, type, LoadAsset);
                if (AssetReader.Fits(asset, type)) return asset;
            }
            return null;
        }
        /// <summary>
        /// The asset is loaded at once, so the request is already done when it is returned, unlike
        /// Unity, where the load runs in the background and finishes on a later frame.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { asset = LoadAsset(name, type) }; }

        public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
        public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }
        public Object[] LoadAllAssets(Type type)
        {
            CheckLoaded();
            return entries.Select(e => AssetReader.Read(e.Key, e.Value, type, LoadAsset)).Where(a => AssetReader.Fits(a, type)).ToArray();
        }

        /// <summary>
        /// The unloadAllLoadedObjects argument is ignored, so assets already loaded from the bundle
        /// stay usable; in Unity, passing true destroys them as well.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { unloaded = true; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
