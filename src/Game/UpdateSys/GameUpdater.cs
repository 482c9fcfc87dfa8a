/*
 * Downloads update files and whole update packages from the configured update URLs, retrying each
 * up to retryCount extra times. A download is accepted only when the version derived from its
 * bytes matches the server's entry for that path. A single file is written under FileUtils.resRoot
 * and marked updated. A package is held in memory and extracted under resRoot, and the version
 * list inside it is applied before the package is marked updated. Both methods are coroutines that
 * yield to the download coroutine, read flags its callbacks set, report through the caller's
 * callbacks and finish by yielding true.
 */
namespace Game.UpdateSys
{
    using Game.Extensions;
    using Pathfinding.Ionic.Zip;
    using Plugins.Utils;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using Zero.ZeroEngine.Base;

    public class GameUpdater
    {
        /// <summary>
        /// The only instance, exposed through instance; the private constructor keeps others from
        /// being made.
        /// </summary>
        private static readonly GameUpdater _instance = new GameUpdater();
        /// <summary>
        /// Counts retries after the first attempt: the loops run while triedCount &lt;= retryCount,
        /// so 3 allows four attempts, with tried counts 0 to 3.
        /// </summary>
        public int retryCount = 3;

        private GameUpdater()
        {
        }

        public IEnumerator DownloadPkgAndUpdate(string pkgFilePath, Action<string> onFinished, Action<string, string> onFailed, Action<float, float> onProgress)
        {
            // These locals are captured by the download callbacks and read after each attempt, so
            // they carry results out of the lambdas.
            int triedCount = 0;
            bool isPkgDownloaded = false;
            string faileCBParam_realUrl = "";
            string faileCBParam_errorMsg = "";
            MemoryStream pkgMS = null;
            float downloadCurProg = 0f;
            float extractAllCurProg = 0f;
            float verUpdateCurProg = 0f;
            Action onCallProgressCB = delegate {
                if (onProgress != null)
                {
                    // Weights are download 70%, extraction 20% and version update 10%; with
                    // download done and extraction at 0.5 the total is 0.7 + 0.1 = 0.8. The second
                    // argument is the download progress alone.
                    float arg = ((downloadCurProg * 0.7f) + (extractAllCurProg * 0.2f)) + (verUpdateCurProg * 0.1f);
                    onProgress(arg, downloadCurProg);
                }
            };
            while (triedCount <= this.retryCount)
            {
                // The server version is appended as v, giving each server version its own URL.
                string pkgUrl = Global.urlList.updatePacakgeUrl + "/" + pkgFilePath + $"?v={GameVersionMgr.instance.GetServerVersion(pkgFilePath)}";
                yield return CoroutineMgr.instance.StartCorountine(Downloader.instance.DownloadFile(pkgUrl, false, www => {
                    object downloadedVersion = GameVersionEntryUtils.GenVersion(www.bytes);
                    // A mismatch leaves isPkgDownloaded false, so the loop tries again.
                    if (!GameVersionMgr.instance.IsTheSameVersionWithServer(pkgFilePath, downloadedVersion))
                    {
                        object serverVersion = GameVersionMgr.instance.GetServerVersion(pkgFilePath);
                        string str = string.Format("【第{0}次尝试】下载的更新包版本与服务器版本不一致，url：{1}，下载版本：{2}，服务器版本：{3}", triedCount + 1, www.url, downloadedVersion, serverVersion);
                        XLogger.Error(str);
                        faileCBParam_realUrl = www.url;
                        faileCBParam_errorMsg = str;
                    }
                    else
                    {
                        isPkgDownloaded = true;
                        downloadCurProg = 1f;
                        onCallProgressCB();
                        // The bytes are kept in memory for extraction after the loop.
                        pkgMS = new MemoryStream(www.bytes);
                    }
                }, (realUrl, errorMsg) => {
                    XLogger.Error(string.Format("【第{0}次尝试】下载更新包失败，url：{1}，错误信息：{2}", triedCount + 1, realUrl, errorMsg));
                    faileCBParam_realUrl = realUrl;
                    faileCBParam_errorMsg = errorMsg;
                }, progress => {
                    downloadCurProg = progress;
                    onCallProgressCB();
                }));
                // The flags are read after the yielded download coroutine ends, so this relies on
                // its callbacks having run by then.
                if (isPkgDownloaded)
                {
                    break;
                }
                triedCount++;
            }
            if (isPkgDownloaded)
            {
                try
                {
                    ZipFile zip = ZipFile.Read(pkgMS);
                    // The version entry shares the package path with .txt for .zip, e.g.
                    // "pkg/a.zip" gives "pkg/a.txt"; Replace changes every ".zip" in the path.
                    string verEntryFileName = pkgFilePath.Replace(".zip", ".txt");
                    Dictionary<string, bool> extractFileName2NeedCallProgressCB = new Dictionary<string, bool> {
                        { 
                                            verEntryFileName,
                                            true
                         }
                     };
                    DotNetZipExtensions.ExtractAllEx(zip, FileUtils.resRoot, delegate (float progress) {
                        extractAllCurProg = progress;
                        onCallProgressCB();
                    }, extractFileName2NeedCallProgressCB);
                    // The version entry is read from the zip and applied only after extraction,
                    // and the package is marked updated last, so an exception at any step leaves
                    // it unmarked.
                    string entryStrContent = DotNetZipExtensions.GetEntryStrContent(zip, verEntryFileName);
                    GameVersionMgr.instance.UpdateResVersByStr(entryStrContent);
                    verUpdateCurProg = 0.8f;
                    onCallProgressCB();
                    GameVersionMgr.instance.MarkPkgUpdated(pkgFilePath);
                    verUpdateCurProg = 1f;
                    onCallProgressCB();
                    if (onFinished != null)
                    {
                        onFinished(pkgFilePath);
                    }
                }
                catch (Exception exception)
                {
                    // onFailed gets the URL and message left by failed attempts, or empty strings
                    // if the first attempt succeeded; the exception text is only logged.
                    XLogger.Error("解压更新包过程中出现异常，错误信息：{0}", exception.Message);
                    if (onFailed != null)
                    {
                        onFailed(faileCBParam_realUrl, faileCBParam_errorMsg);
                    }
                }
            }
            else if (onFailed != null)
            {
                onFailed(faileCBParam_realUrl, faileCBParam_errorMsg);
            }
            // Yields true as the last value once the callbacks have run.
            yield return true;
        }

        public IEnumerator UpdateFile(string filePath, Action<UnityEngine.WWW> onDownloaded, Action<string, string> onDownloadFailed, Action<float> onDownloadProgress)
        {
            int triedCount = 0;
            bool isFinished = false;
            string faileCBParam_realUrl = "";
            string faileCBParam_errorMsg = "";
            // Same retry scheme as DownloadPkgAndUpdate, but the file comes from updateUrl and
            // progress goes straight to onDownloadProgress without weighting.
            while (triedCount <= this.retryCount)
            {
                string fileUrl = Global.urlList.updateUrl + "/" + filePath + $"?v={GameVersionMgr.instance.GetServerVersion(filePath)}";
                yield return CoroutineMgr.instance.StartCorountine(Downloader.instance.DownloadFile(fileUrl, false, www =>
                {
                    object downloadedVersion = GameVersionEntryUtils.GenVersion(www.bytes);
                    if (GameVersionMgr.instance.IsTheSameVersionWithServer(filePath, downloadedVersion))
                    {
                        // Written only after the version matches, and marked updated only after
                        // the write succeeds; a failed write counts as a failed attempt and is
                        // retried.
                        if (FileUtils.CreateBinFile($"{FileUtils.resRoot}/{filePath}", www.bytes))
                        {
                            GameVersionMgr.instance.MarkUpdated(filePath);
                            if (onDownloaded != null)
                            {
                                onDownloaded(www);
                            }
                            isFinished = true;
                        }
                        else
                        {
                            string str = string.Format("【第{0}次尝试】更新文件(已下载、已校验版本)写入到本地失败，url：{1}", triedCount + 1, www.url);
                            XLogger.Error(str);
                            faileCBParam_realUrl = www.url;
                            faileCBParam_errorMsg = str;
                        }
                    }
                    else
                    {
                        object serverVersion = GameVersionMgr.instance.GetServerVersion(filePath);
                        string str = string.Format("【第{0}次尝试】下载的文件与服务器版本不一致，url：{1}，下载文件MD5：{2}，服务器MD5：{3}", triedCount + 1, www.url, downloadedVersion, serverVersion);
                        XLogger.Error(str);
                        faileCBParam_realUrl = www.url;
                        faileCBParam_errorMsg = str;
                    }
                }, (realUrl, errorMsg) => {
                    XLogger.Error(string.Format("【第{0}次尝试】下载文件失败，url：{1}，错误信息：{2}", triedCount + 1, realUrl, errorMsg));
                    faileCBParam_realUrl = realUrl;
                    faileCBParam_errorMsg = errorMsg;
                }, delegate (float progress) {
                    if (onDownloadProgress != null)
                    {
                        onDownloadProgress(progress);
                    }
                }));
                if (isFinished)
                {
                    break;
                }
                triedCount++;
            }
            // Failure is reported once, after all attempts, with the last recorded URL and
            // message.
            if (!isFinished && onDownloadFailed != null)
            {
                onDownloadFailed(faileCBParam_realUrl, faileCBParam_errorMsg);
            }
            yield return true;
        }

        public static GameUpdater instance =>
            _instance;
    }
}
