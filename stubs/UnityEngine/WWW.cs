// Stand-in for UnityEngine.WWW (engine not available): file:// URLs are read from disk at their path (a query
// such as the updater's ?v=<version> is no part of it), http(s) URLs
// are fetched for real with System.Net in the background; the coroutine waits until isDone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<byte[]> task;
        AssetBundle bundle;
        public string url { get; private set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !url.Contains("://"))
            {
                var path = url.Contains("://") ? Uri.UnescapeDataString(url.Substring("file://".Length).Split('?')[0]) : url;
                var src = new TaskCompletionSource<byte[]>();
                try { src.SetResult(File.ReadAllBytes(path)); }
                catch (Exception e) { src.SetException(e); }
                task = src.Task;
            }
            else task = Task.Run(() => Fetch(url, postData, headers));
        }

        static byte[] Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Timeout = 30000;
            if (headers != null) foreach (var h in headers) if (h.Key != "Content-Type") req.Headers[h.Key] = h.Value; else req.ContentType = h.Value;
            if (postData != null)
            {
                req.Method = "POST";
                if (req.ContentType == null) req.ContentType = "application/x-www-form-urlencoded";
                using (var s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
            }
            using (var resp = req.GetResponse())
            using (var s = resp.GetResponseStream())
            using (var ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The version is ignored and nothing is cached; Unity keeps downloaded asset bundles in a
        /// cache keyed by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public override bool keepWaiting { get { return !isDone; } }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Only 0 or 1; Unity reports fractional progress during a download.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error
        {
            get
            {
                if (!task.IsFaulted) return null;
                var e = task.Exception.GetBaseException();
                return e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + url : e.Message;
            }
        }
        public byte[] bytes { get { return task.Status == TaskStatus.RanToCompletion ? task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
        public AssetBundle assetBundle { get { return bundle ?? (bundle = error == null ? AssetBundle.FromBytes(bytes, Path.GetFileName(url)) : null); } }
        /// <summary>
        /// Does nothing; Unity's Dispose aborts a running download and frees its data.
        /// </summary>
        public void Dispose() { }
    }
}
