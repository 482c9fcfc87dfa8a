/*
 * Keeps a small JSON cache file holding a version marker and a saved account string. InitCacheFile
 * has to run first: it loads the file, or recreates it with only the version when it is absent,
 * empty or carries another version. SetCacheAccount changes the in-memory JSON and rewrites the
 * whole file, while GetCacheAccount reads from memory only.
 */
using LitJson;
using Zero.ZeroEngine.Base;

namespace Zero.Utils
{
    public class CacheFile
    {
        /// <summary>
        /// 缓存文件路径
        /// </summary>
        readonly string CacheFilePath = FileUtils.root + "/CacheFileIII";

        /// <summary>
        /// Changing this value makes the next InitCacheFile discard an existing file and start over
        /// with an empty cache.
        /// </summary>
        private const string Version = "1";

        private JsonData CacheFileData;


        /// <summary>
        /// 缓存文件初始化
        /// </summary>
        /// <returns></returns>
        public void InitCacheFile()
        {
            if (!FileUtils.IsFileExists(this.CacheFilePath))
            {
                this.CacheFileData = this.CreateCacheFile();
                return;
            }

            string str = FileUtils.ReadTxtFromFile(this.CacheFilePath);
            if (str == "")
            {
                this.CacheFileData = this.CreateCacheFile();
                return;
            }

            JsonData cache = JsonMapper.ToObject(str);
            // A file with any other Version is replaced, not migrated, so a stored account is
            // lost.
            if ((string)cache["Version"] != Version)
            {
                this.CacheFileData = this.CreateCacheFile();
                return;
            }
            else
            {
                this.CacheFileData = cache;
            }
        }


        private JsonData CreateCacheFile()
        {
            JsonData jsonData = new JsonData();
            jsonData["Version"] = Version;
            FileUtils.CreateOrWriteTxtFile(this.CacheFilePath, jsonData.ToJson());
            // Returns a fresh parse of the written text, so the in-memory data matches the file's
            // contents.
            return JsonMapper.ToObject(jsonData.ToJson());
        }

        private void WriteCacheFile(string jsonData)
        {
            FileUtils.CreateOrWriteTxtFile(this.CacheFilePath, jsonData);
        }

        private void UpdateCacheFile()
        {
            // Write or serialization failures are only logged, so the in-memory value stays
            // changed even when the file was not updated.
            try
            {
                this.WriteCacheFile(CacheFileData.ToJson());
            }
            catch (System.Exception e)
            {
                XLogger.Error("WriteCacheFile ToJson" + e.Message);
            }
        }

        public static CacheFile Instance = new CacheFile();

        private bool IsContains(JsonData jsonData, string contain)
        {
            // The IDictionary cast lets a missing key be tested before it is read.
            return ((System.Collections.IDictionary)jsonData).Contains(contain);
        }

        public bool SetCacheAccount(string value)
        {
            if (CacheFileData == null)
            {
                XLogger.Warning("缓存文件为空,请检查CacheFile是否存在 !");
                return false;
            }
            CacheFileData["Account"] = value;
            UpdateCacheFile();
            return true;
        }

        public string GetCacheAccount()
        {
            // Returns "" when no account has been saved since the file was last created.
            string account = "";
            if (IsContains(CacheFileData, "Account"))
            {
                account = (string)CacheFileData["Account"];
            }
            return account;
        }
    }
}
