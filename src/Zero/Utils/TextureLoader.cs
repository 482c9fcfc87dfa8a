using System.Collections.Generic;
using System.Globalization;
using Plugins.Utils;
using UnityEngine;
using UnityEngine.UI;
using Zero.ZeroEngine.Base;

namespace Zero.Utils
{
    /// <summary>
    /// Shows pictures given by URL in RawImages, with defaultImage until they arrive. Textures
    /// wider or taller than bigImageSize pixels are kept apart from the rest, so they can be freed
    /// alone; of the rest, the last maxCacheCount used stay in memory.
    /// </summary>
    public class TextureLoader
    {
        public static Texture defaultImage;

        private int _maxCacheCount;
        private int _bigImageSize;
        private Dictionary<string, Texture2D> _texCache = new Dictionary<string, Texture2D>();
        // Oldest use first.
        private List<string> _usedUrls = new List<string>();
        private Dictionary<string, Texture2D> _bigTexCache = new Dictionary<string, Texture2D>();

        public TextureLoader(int maxCacheCount, int bigImageSize)
        {
            _maxCacheCount = maxCacheCount;
            _bigImageSize = bigImageSize;
        }

        public void SetMaxCacheCount(int maxCacheCount)
        {
            _maxCacheCount = maxCacheCount;
            TrimCache();
        }

        public void ClearCache()
        {
            _texCache.Clear();
            _usedUrls.Clear();
            ClearBigImageCache();
        }

        public void ClearBigImageCache()
        {
            _bigTexCache.Clear();
        }

        /// <summary>
        /// extParam is handed to ParseExtParam. A cached picture is shown at once; otherwise
        /// defaultImage is shown until the download ends.
        /// </summary>
        public void LoadImage(string url, RawImage image, string extParam)
        {
            ParseExtParam(image, extParam);

            Texture2D tex = null;
            if (_bigTexCache.TryGetValue(url, out tex))
            {
                image.texture = tex;
                return;
            }
            if (_texCache.TryGetValue(url, out tex))
            {
                UseUrl(url);
                image.texture = tex;
                return;
            }

            if (null != defaultImage)
            {
                image.texture = defaultImage;
            }
            CoroutineMgr.instance.StartCorountine(Downloader.instance.DownloadFile(url, false, www =>
            {
                tex = www.texture;
                if (tex.width > _bigImageSize || tex.height > _bigImageSize)
                {
                    _bigTexCache[url] = tex;
                }
                else
                {
                    _texCache[url] = tex;
                    UseUrl(url);
                    TrimCache();
                }
                if (null != image)
                {
                    image.texture = tex;
                }
            }, (realUrl, errorMsg) =>
            {
                XLogger.Error("TextureLoader {0} failed: {1}", realUrl, errorMsg);
            }, null));
        }

        /// <summary>
        /// extParam "x,y,w,h" is the part of the picture to show (the image's uvRect, in 0..1); an
        /// empty one leaves the image as it is.
        /// </summary>
        public void ParseExtParam(RawImage image, string extParam)
        {
            if (string.IsNullOrEmpty(extParam))
            {
                return;
            }
            string[] parts = extParam.Split(',');
            if (parts.Length != 4)
            {
                XLogger.Error("TextureLoader extParam({0}) is not x,y,w,h", extParam);
                return;
            }
            float[] vals = new float[4];
            for (int i = 0; i < 4; i++)
            {
                vals[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
            }
            image.uvRect = new Rect(vals[0], vals[1], vals[2], vals[3]);
        }

        /// <summary>
        /// The file's bytes, or null when there is no such file.
        /// </summary>
        public static byte[] ReadFile(string path)
        {
            return FileHelper.ReadBinFile(path);
        }

        private void UseUrl(string url)
        {
            _usedUrls.Remove(url);
            _usedUrls.Add(url);
        }

        private void TrimCache()
        {
            while (_usedUrls.Count > _maxCacheCount)
            {
                _texCache.Remove(_usedUrls[0]);
                _usedUrls.RemoveAt(0);
            }
        }
    }
}
