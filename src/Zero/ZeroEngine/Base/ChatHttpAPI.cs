using System;
using System.Collections;
using System.Collections.Generic;
using Plugins.Utils;

using LitJson;
using Debug = UnityEngine.Debug;

namespace Zero.ZeroEngine.Base
{
    public class ChatHttpAPI
    {
        /// <summary>
        /// 上传数据
        /// </summary>
        /// <param name="path"></param>
        /// <param name="data"></param>
        /// <param name="onDownloaded"></param>
        public static void RequestHttp(string path, string data, Action<string> onDownloaded)
        {
            Dictionary<string, string> head = new Dictionary<string, string>();
            head.Add("Content-Type", "application/x-www-form-urlencoded;charset=utf-8");
            byte[] bytes = null;
            // With null or empty data, bytes stays null and no body is attached.
            if (!string.IsNullOrEmpty(data))
            {
                Debug.Log("paramStr = " + data);
                bytes = System.Text.Encoding.UTF8.GetBytes(data);
            }

            // The lambda captures path, bytes and head so that a retry rebuilds an identical
            // request.
            Func<UnityEngine.WWW> send = () => new UnityEngine.WWW(path, bytes, head);
            // send() runs once here for the first attempt; SendHttp calls it again only on
            // retries.
            CoroutineManager.StartCoroutine(SendHttp(send(), onDownloaded, resend: send), isMainThread: true);
        }

        /// <summary>
        /// Http消息发送接口
        /// </summary>
        /// <param name="www"></param>
        /// <param name="onDownloaded"></param>
        /// <param name="timeOut"></param>
        /// <param name="retryTimes"></param>
        /// <param name="resend">builds the request anew for each retry (RequestHttp gives it)</param>
        /// <returns></returns>
        public static IEnumerator SendHttp(UnityEngine.WWW www, Action<string> onDownloaded, float timeOut = 20f, int retryTimes = 3, Func<UnityEngine.WWW> resend = null)
        {
            int retryTime = 0;

            // With the default retryTimes of 3, attempts are logged as 1 to 3, and the loop ends
            // early on the first success.
            while (retryTime < retryTimes)
            {
                // A retry sends the request again as a new WWW; without resend (a WWW passed in alone,
                // whose body cannot be read back) it waits on the same finished request.
                if (retryTime > 0 && resend != null) www = resend();
                SimpleLogger.instance.Info("第{0}次下载: 开始下载文件，实际请求的完整url：{1}", retryTime + 1, www.url);

                bool isDownloadSuc = false;
                float downloadStartTime = UnityEngine.Time.realtimeSinceStartup;
                while (true)
                {
                    if (www.isDone)
                    {
                        // A finished request counts as success only when error is empty.
                        isDownloadSuc = string.IsNullOrEmpty(www.error);
                        break;
                    }

                    if (!string.IsNullOrEmpty(www.error))
                    {
                        break;
                    }

                    // The timeout only applies while progress is still 0; once data arrives the
                    // loop waits for completion or an error with no limit. With timeOut 20, a
                    // request stuck at zero progress is abandoned after 20 real-time seconds,
                    // unaffected by Time.timeScale.
                    if (www.progress == 0 && (UnityEngine.Time.realtimeSinceStartup - downloadStartTime >= timeOut))
                    {
                        SimpleLogger.instance.Error("第{0}次下载: 下载文件超时，url：{1}", retryTime + 1, www.url);
                        break;
                    }
                    yield return null;
                }

                if (isDownloadSuc)
                {
                    SimpleLogger.instance.Info("第{0}次下载: 下载文件成功，url：{1}", retryTime + 1, www.url);
                    Debug.Log("result = " + www.text);
                    Debug.Log(string.Format("onDownloaded = {0}",onDownloaded == null));
                    if (onDownloaded != null)
                        onDownloaded(www.text);
                    // Any asset bundle from the response is unloaded without destroying objects
                    // already taken from it, before the WWW is disposed.
                    if (null != www.assetBundle)
                        www.assetBundle.Unload(false);
                    www.Dispose();
                    break;
                }
                SimpleLogger.instance.Error("第{0}次下载: 下载文件失败，url：{1}，错误信息：{2}", retryTime + 1, www.url, www.error);
                retryTime++;
            }

            // The callback is never invoked when every attempt fails; this final yield only ends
            // the coroutine.
            yield return true;
        }

        /// <summary>
        /// 计算字符串的MD5值
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string GetStrMd5(string s)
        {
            // Null input gives null, while an empty string still produces a digest.
            if (s == null)
            {
                return null;
            }

            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();//实例化一个md5对像
                                                                                             // 计算后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
            byte[] bt = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s));

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // 通过使用循环，将字节类型的数组转换为字符串，此字符串是常规字符格式化所得 
            for (int i = 0; i < bt.Length; i++)
            {
                // 将得到的字符串使用十六进制类型格式。格式后的字符是小写的字母，如果使用大写（X）则格式后的字符是大写字符 
                sb.Append(bt[i].ToString("x2"));
            }
            // The result is always 32 characters: 16 MD5 bytes, two hex digits each; for example
            // byte 10 becomes "0a".
            return sb.ToString();
        }
    }
}
