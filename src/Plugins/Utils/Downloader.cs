using System;
using System.Collections;
using UnityEngine;

namespace Plugins.Utils
{
    /// <summary>
    /// Downloads a URL with a WWW, giving up on an attempt after a time-out and retrying a given
    /// number of times; the failure callback gets the URL last requested and the error.
    /// </summary>
    public class Downloader
    {
        private static readonly Downloader _instance = new Downloader();

        public static Downloader instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Seconds an attempt may take when the caller gives no time-out.
        /// </summary>
        public float timeOutLimit = 20f;

        private Downloader()
        {
        }

        /// <summary>
        /// One attempt, timed out after timeOutLimit.
        /// </summary>
        public IEnumerator DownloadFile(string url, bool isAddTimeStamp, Action<WWW> onDownloaded, Action<string, string> onDownloadFailed, Action<float> onProgress)
        {
            return DownloadFile(url, isAddTimeStamp, onDownloaded, onDownloadFailed, onProgress, timeOutLimit, 0);
        }

        /// <summary>
        /// Makes 1 + retryTimes attempts at most. With isAddTimeStamp each request carries a "t"
        /// query parameter of the current time, so no cache on the way answers it.
        /// </summary>
        public IEnumerator DownloadFile(string url, bool isAddTimeStamp, Action<WWW> onDownloaded, Action<string, string> onDownloadFailed, Action<float> onProgress, float timeOut, int retryTimes)
        {
            string realUrl = url;
            string errorMsg = null;
            for (int tried = 0; tried <= retryTimes; tried++)
            {
                realUrl = isAddTimeStamp ? string.Format("{0}{1}t={2}", url, url.IndexOf('?') < 0 ? "?" : "&", DateTime.Now.Ticks) : url;
                SimpleLogger.instance.Info("第{0}次下载: 开始下载文件，实际请求的完整url：{1}", tried + 1, realUrl);
                float startTime = Time.realtimeSinceStartup;
                using (WWW www = new WWW(realUrl))
                {
                    while (!www.isDone && Time.realtimeSinceStartup - startTime < timeOut)
                    {
                        if (onProgress != null)
                        {
                            onProgress(www.progress);
                        }
                        yield return null;
                    }

                    if (!www.isDone)
                    {
                        errorMsg = string.Format("time out after {0}s", timeOut);
                    }
                    else if (!string.IsNullOrEmpty(www.error))
                    {
                        errorMsg = www.error;
                    }
                    else
                    {
                        if (onProgress != null)
                        {
                            onProgress(1f);
                        }
                        if (onDownloaded != null)
                        {
                            onDownloaded(www);
                        }
                        yield break;
                    }
                }
                SimpleLogger.instance.Error("第{0}次下载: 下载文件失败，url：{1}，错误信息：{2}", tried + 1, realUrl, errorMsg);
            }

            if (onDownloadFailed != null)
            {
                onDownloadFailed(realUrl, errorMsg);
            }
        }
    }
}
