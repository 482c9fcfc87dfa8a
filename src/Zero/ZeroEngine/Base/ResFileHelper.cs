/*
 * Reads, writes and deletes cached resource files under a base directory through a ResFileInfo
 * index, and saves that index at most once per CLEAN_TIME after it changes. The constructor
 * creates the directory, builds the index with its cache limit and runs RealFileClean. Successful
 * reads and writes mark the index as dirty; Update saves it once the interval has passed.
 */
namespace Zero.ZeroEngine.Base
{
    public class ResFileHelper
    {
        /// <summary>
        /// The minimum time between index saves, in the same units as TimeHelper.curRealtime.
        /// </summary>
        static float CLEAN_TIME = 30f;

        private ResFileInfo _resFileInfo;
        private bool _resFileInfoChanged = false;
        /// <summary>
        /// Starts at 0, so the first save waits until curRealtime passes CLEAN_TIME.
        /// </summary>
        private float _lastedCleanTime = 0;

        public ResFileHelper(string resBaseDir, int maxCacheNum = 16, string resFileInfoDirName = "info", string resFileInfoName = "info.dat")
        {
            FileHelper.CreateDir(resBaseDir);

            _resFileInfo = new ResFileInfo(resBaseDir, resFileInfoDirName, resFileInfoName, maxCacheNum);
            _resFileInfo.RealFileClean();
        }

        /// <summary>
        /// 获取资源文件数据
        /// </summary>
        public byte[] GetFileContent(string resFileName)
        {
            byte[] content = null;

            var tempPath = _resFileInfo.GetExistFilePath(resFileName);
            if (tempPath != null)
            {
                content = FileHelper.ReadBinFile(tempPath);
            }

            // Only a successful read marks the index as changed; a missing file returns null and
            // leaves it untouched.
            if (content != null)
            {
                _resFileInfoChanged = true;
            }

            return content;
        }

        /// <summary>
        /// 添加文件缓存; 资源保存 过程中调用
        /// </summary>
        public bool AddFileContent(string resFileName, byte[] content)
        {
            var addOk = false;
            var tempPath = _resFileInfo.GetAddFilePath(resFileName);
            if (tempPath != null)
            {
                addOk = FileHelper.WriteBinFile(tempPath, content);

                if (addOk)
                {
                    _resFileInfo.RemoveFiles(false);
                    _resFileInfoChanged = true;
                }
                else
                {
                    //添加失败 删除记录
                    _resFileInfo.DelFileInfo(resFileName);
                }
            }
            return addOk;
        }

        /// <summary>
        /// 删除文件缓存; 资源下载失败时调用
        /// </summary>
        public void DelFileContent(string resFileName)
        {
            _resFileInfo.DelFileAndInfo(resFileName);
        }

        /// <summary>
        /// 清理缓存
        /// </summary>
        public void Clean()
        {
            _resFileInfo.Clean(true);
        }

        public void UpdateFileInfo(string resFileName)
        {
            _resFileInfo.UpdateFileInfo(resFileName);
        }

        /// <summary>
        /// Example: after a change at time 10 with the last save at 0, 10 - 0 is not above 30, so
        /// nothing happens; at time 31 the index is saved and the flag is cleared.
        /// </summary>
        public void Update()
        {
            if (_resFileInfoChanged)
            {
                var curTime = TimeHelper.curRealtime;
                if (curTime - _lastedCleanTime > CLEAN_TIME)
                {
                    _resFileInfo.Save();
                    _lastedCleanTime = curTime;
                    _resFileInfoChanged = false;
                }
            }
        }
    }
}
