/*
 * Starts a Downloader coroutine through CoroutineManager to fetch a URL, reporting to the success
 * or failure callback.
 */
using UnityEngine;
using Plugins.Utils;

namespace Zero.Socket
{
	public class HttpRequest
	{
        public static HttpRequest Instance = new HttpRequest();

        public void RequestByUrl(string path, System.Action<WWW> onDownloaded, System.Action<string,string> onDownloadFailed)
        {
            CoroutineManager.StartCoroutine(Downloader.instance.DownloadFile(path, false, onDownloaded, onDownloadFailed, null), true);
		}

        /// <summary>
        /// Also forwards a timeout and a retry count to DownloadFile.
        /// </summary>
        public void RequestByUrl(string path, System.Action<WWW> onDownloaded, System.Action<string, string> onDownloadFailed, float timeOut, int retryTimes)
        {
            CoroutineManager.StartCoroutine(Downloader.instance.DownloadFile(path, false, onDownloaded, onDownloadFailed, null, timeOut, retryTimes), true);
        }
    }
}
