/*
 * Extension methods over DotNetZip's ZipFile. ExtractAllEx writes every file entry below a target
 * folder, can skip named entries, and reports progress by compressed bytes. GetEntryStrContent
 * reads one entry as text. Extraction goes through a MemoryStream per entry and creates missing
 * folders with FileUtils.MakeSureDirExists. It refuses entries whose resolved path leaves the
 * target folder. Any exception ends the extraction and is logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using Pathfinding.Ionic.Zip;
using Zero.ZeroEngine.Base;

namespace Game.Extensions
{
    /// <summary>
    /// DotNetZip封装扩展
    /// </summary>
    public static class DotNetZipExtensions
    {
        /// <summary>
        /// 从zip文件中解压到目标文件夹中
        /// </summary>
        /// <param name="zip"></param>
        /// <param name="targetDir"></param>
        /// <param name="onProgress"> 进度获取回调方法 </param>
        /// <param name="ignoreFiles"> 需要忽略的文件</param>
        public static void ExtractAllEx(this ZipFile zip, string targetDir,
            Action<float> onProgress = null, Dictionary<string, bool> ignoreFiles = null)
        {
            try
            {
                long totalCompressedSize = 0;
                long alreadyCompresseSize = 0;

                // The total is summed only when progress is wanted, over every file entry,
                // including entries that are later ignored or skipped.
                if (onProgress != null)
                {
                    foreach (var entry in zip)
                    {
                        if (!entry.IsDirectory)
                        {
                            totalCompressedSize += entry.CompressedSize;
                        }
                    }
                }

                foreach (var entry in zip)
                {
                    if (!entry.IsDirectory)
                    {
                        // ignoreFiles is matched on the entry's full name inside the archive,
                        // using the dictionary's key comparer. Its bool values are never read.
                        if (ignoreFiles == null || !ignoreFiles.ContainsKey(entry.FileName))
                        {
                            var savePath = string.Format("{0}/{1}", targetDir, entry.FileName);
                            // An entry such as ../a.txt resolves outside targetDir, so it is
                            // logged and skipped without counting toward progress.
                            if (!IsPathInsideDir(targetDir, savePath))
                            {
                                XLogger.Error("解压zip跳过目标目录之外的文件: {0}", entry.FileName);
                                continue;
                            }
                            using (var ms = new MemoryStream())
                            {
                                entry.Extract(ms);
                                // Takes the folder part of savePath, for example out/a/b.txt gives
                                // out/a.
                                var dirPath = savePath.Substring(0, savePath.LastIndexOf('/'));
                                FileUtils.MakeSureDirExists(dirPath);

                                var fileStream = new FileStream(savePath, FileMode.Create);
                                var writer = new BinaryWriter(fileStream);
                                writer.Write(ms.ToArray());
                                fileStream.Close();
                            }
                            if (onProgress != null)
                            {
                                alreadyCompresseSize += entry.CompressedSize;
                                // Example: file entries of 300 and 100 compressed bytes report
                                // 0.75 and then 1.0.
                                onProgress((float)alreadyCompresseSize / (float)totalCompressedSize);
                            }
                        }
                    }
                }
                if (onProgress != null)
                {
                    // A final 1.0 is sent even when ignored or skipped entries kept the running
                    // ratio below it. It is not sent when an exception aborts the loop.
                    onProgress(1.0f);
                }
            }
            catch (Exception e)
            {
                XLogger.Error(string.Format("解压zip出现异常，message: {0}", e.Message));
            }
        }

        private static bool IsPathInsideDir(string baseDir, string path)
        {
            // The trailing separator stops a sibling such as /data/outX from matching the base
            // /data/out.
            var basePath = Path.GetFullPath(baseDir + "/");
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal);
        }

        public static string GetEntryStrContent(this ZipFile zip, string entryName)
        {
            // When the indexer finds no entry by that name, null is returned.
            var entry = zip[entryName];
            if (entry == null)
            {
                return null;
            }

            var ms = new MemoryStream();
            entry.Extract(ms);
            // Rewinds after Extract so the reader starts at the first byte. StreamReader defaults
            // to UTF-8 and honours a byte-order mark.
            ms.Position = 0;

            StreamReader sr = new StreamReader(ms);
            string str = sr.ReadToEnd();
            return str;
        }
    }
}
