using System.Collections.Generic;
using Plugins.Utils;
using UnityEngine;
using UnityEngine.UI;
using Zero.ZeroEngine.Base;

namespace Zero.Utils
{
    /// <summary>
    /// Shows pictures given by URL (head icons and the like) in RawImages. The textures of the last
    /// maxCacheCount URLs stay in memory; a download that takes longer than timeOut seconds fails.
    /// </summary>
    public class ImageLoader
    {
        private int _maxCacheCount;
        private float _timeOut;
        private Dictionary<string, Texture2D> _texCache = new Dictionary<string, Texture2D>();
        // Oldest use first.
        private List<string> _usedUrls = new List<string>();

        public ImageLoader(int maxCacheCount, int timeOut)
        {
            _maxCacheCount = maxCacheCount;
            _timeOut = timeOut;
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
        }

        /// <summary>
        /// A cached picture is shown at once; otherwise it is shown when its download ends, unless
        /// the image has been destroyed by then.
        /// </summary>
        public void LoadImage(string url, RawImage image)
        {
            Texture2D tex = null;
            if (_texCache.TryGetValue(url, out tex))
            {
                _usedUrls.Remove(url);
                _usedUrls.Add(url);
                image.texture = tex;
                return;
            }

            CoroutineMgr.instance.StartCorountine(Downloader.instance.DownloadFile(url, false, www =>
            {
                tex = www.texture;
                _texCache[url] = tex;
                _usedUrls.Remove(url);
                _usedUrls.Add(url);
                TrimCache();
                if (null != image)
                {
                    image.texture = tex;
                }
            }, (realUrl, errorMsg) =>
            {
                XLogger.Error("ImageLoader {0} failed: {1}", realUrl, errorMsg);
            }, null, _timeOut, 0));
        }

        /// <summary>
        /// The file's bytes, or null when there is no such file.
        /// </summary>
        public static byte[] ReadFile(string path)
        {
            return FileHelper.ReadBinFile(path);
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
