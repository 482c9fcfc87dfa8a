// Stand-in for UnityEngine.Resources (engine not available): loads from the resources folder
// (Application's UNITY_RESOURCES_PATH), "a/b" being the file a/b.<any extension>.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static string[] Files(string path)
        {
            var full = Path.Combine(Application.resourcesPath, path.Replace('\\', '/'));
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f).ToArray();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (var f in Files(path))
            {
                var asset = AssetReader.Read(f, File.ReadAllBytes(f), systemTypeInstance);
                if (AssetReader.Fits(asset, systemTypeInstance)) return asset;
            }
            return null;
        }

        /// <summary>
        /// Loads at once before returning, where Unity loads in the background and fills asset when
        /// the request completes.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Application.resourcesPath, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f)
                .Select(f => AssetReader.Read(f, File.ReadAllBytes(f), typeof(T))).Where(a => AssetReader.Fits(a, typeof(T))).Cast<T>().ToArray();
        }

        /// <summary>
        /// Does nothing here, while Unity frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { GC.Collect(); return new AsyncOperation(); }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
