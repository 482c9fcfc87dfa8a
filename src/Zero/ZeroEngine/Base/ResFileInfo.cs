/*
 * Keeps a most-recently-used list of the files in one cache directory and trims it to a maximum
 * count. The constructor loads the list from a binary index file, and only Save writes it back.
 * Lookups move an entry to the end of the list, so entries nearest the head are the oldest.
 * RemoveFiles and Clean delete from the head. RealFileClean reconciles the list with the disk,
 * deleting the files with the oldest file-system access times. Callers decide when to call Save,
 * except that Clean and RealFileClean save on any change.
 */
namespace Zero.ZeroEngine.Base
{
    using System;    
    using System.IO;  
    using System.Collections;
    using System.Collections.Generic;
    // 特殊名的解压目录信息
    // 解压目录中文件命名规范按照如下格式：
    // FilePath/_xxx/AssetBundleFile
    // 其中_xxx为资源目录的目录名（xxx为要命名的前缀，前缀字符串后加上_为不要变动ResDiCacheName命名规则的前提下添加特殊路径信息，避免路径冲突），是下述例子中ResFileInfoDirName的值，也必须保证为文件夹名唯一
    // ResFileInfo.txt 这次打开游戏，需要扫描的文件数，超过下次就要被删除，为了方便说明统一采用示例进行规范
    // 如：聊天目录（特殊命名为_Chat）中，配置ResFileInfoDirName为_Chat，ResFileInfo.txt的存储目录为FilePath/_Chat/ResFileInfo.txt,
    // 且ResFileInfo.txt中路径显示时带上特殊目录，如_Chat/A    
    internal sealed class ResFileInfo
    {
        #region Param
        // 声音目录名
        private string _resFileDir;
        // 解压信息文件所在目录的相对路径，
        // 如：AssetBundles/_Snd/ResFileInfo.txt
        // 则_resFileInfoDir为“AssetBundles/_Snd/”
        private string _resFileInfoDir;
        // 声音文件信息存储具体路径
        private string _resFileInfoPath;
        // 存储已经存在的声音文件列表，按照访问时间近，即越在列表末尾的文件越新
        private List<string> _resFileList = new List<string>();
        /// <summary>
        /// Number of files kept when trimming runs; the constructor overwrites this default.
        /// </summary>
        private int _maxFileNum = 16;
        /// <summary>
        /// Sorts FileInfo entries oldest access first, for RealFileClean.
        /// </summary>
        private IComparer _tmpATC = new AccessTimeComparer();
        #endregion

        #region Method  
        public ResFileInfo(string resFileDir, string resFileInfoDirName, string resFileInfoName, int maxFileNum)
        {
            _resFileDir = resFileDir;
            _maxFileNum = maxFileNum;
            try
            {
                // If combining fails, the constructor returns early with _resFileInfoPath null and
                // an empty list.
                _resFileInfoDir = Path.Combine(resFileDir, resFileInfoDirName);
                _resFileInfoPath = Path.Combine(_resFileInfoDir, resFileInfoName);
            }
            catch(Exception e)
            {
                XLogger.Error("{0}/{1}/{2} Path Combine error ({3})", resFileDir, resFileInfoDirName, resFileInfoName, e.Message);
                return;
            }

            if(File.Exists(_resFileInfoPath)){
                try
                {
                    // Index format: an Int32 count followed by that many length-prefixed
                    // BinaryWriter strings, matching what Save writes.
                    using(FileStream fs = new FileStream(_resFileInfoPath, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
                    {
                        using(BinaryReader br = new BinaryReader(fs))
                        {
                            int totoalNum = br.ReadInt32();
                            for(int i = 0; i < totoalNum; i++)
                            {
                                string fileName = br.ReadString();
                                _resFileList.Add(fileName);
                            }
                            br.Close();
                        }                        
                        fs.Close();
                    }
                }
                catch(Exception e)
                {
                    // A read error keeps whatever entries were read before it.
                    XLogger.Error("Op {0} ResFileInfo failed ({1})", _resFileInfoPath, e.Message);
                }
            }
        }

        public void Save()
        {            
            // 必须确保该目录是存在的，由外层逻辑创建目录
            FileHelper.CreateDir(_resFileInfoDir);
            
            try
            {
                int count = _resFileList.Count;
                // FileMode.Create truncates any existing index, so after a successful save the
                // file holds exactly the current list.
                using (FileStream fs = new FileStream(_resFileInfoPath, System.IO.FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    using(BinaryWriter bw = new BinaryWriter(fs))
                    {
                        bw.Write(count);
                        for(int i = 0; i < count; i++)
                        {
                            bw.Write(_resFileList[i]);
                        }
                        bw.Close();
                    }                    
                    fs.Close();
                }
            }
            catch(Exception e)
            {
                XLogger.Error("Save {0} ResFileInfo failed ({1})", _resFileInfoPath, e.Message);
            }
        }

        /// <summary>
        /// Returns whether the file exists, and in the same step moves an existing name to the
        /// newest end of the list or drops a missing one.
        /// </summary>
        public bool CheckFileState(string resFileName)
        {
            // resFileName中已经带上了_xxx的resFileDirName
            string fileFullPath = null;
            try
            {
                fileFullPath = Path.Combine(_resFileDir, resFileName);  
            }
            catch(Exception e)
            {
                XLogger.Error("{0} Path Combile error ({1})", resFileName, e.Message);
                return false;
            }

            bool isExist = File.Exists(fileFullPath);
            if(isExist){
                _resFileList.Remove(resFileName);
                _resFileList.Add(resFileName);
            }else{
                _resFileList.Remove(resFileName);
            }
            return isExist;
        }

        // 获得合并后的路径
        public string GetCombineFilePath(string resFileName)
        {
            string fileFullPath = null;
            try
            {
                fileFullPath = Path.Combine(_resFileDir, resFileName);  
            }
            catch(Exception e)
            {
                XLogger.Error("{0} Path Combile error ({1})", resFileName, e.Message);
                fileFullPath = null;
            }
            return fileFullPath;
        }

        // 获得文件路径，如果不存在就返回null
        public string GetExistFilePath(string resFileName)
        {
            string filePath = GetCombineFilePath(resFileName);
            if(filePath != null)
            {
                // An existing file is refreshed as the most recent entry; a missing one is dropped
                // from the list and null is returned.
                if (File.Exists(filePath))
                {
                    _resFileList.Remove(resFileName);
                    _resFileList.Add(resFileName);
                }
                else
                {
                    _resFileList.Remove(resFileName);
                    filePath = null;
                }
            }
            return filePath;
        }

        // 如果文件路径可以计算就认为文件存在了（外面会进行解压文件）
        public string GetAddFilePath(string resFileName)
        {
            // The entry is added or moved to the end even though no file may exist yet. Only a
            // path-combine failure leaves the list unchanged.
            string filePath = GetCombineFilePath(resFileName);
            if(filePath != null)
            {
                _resFileList.Remove(resFileName);
                _resFileList.Add(resFileName);                
            }
            return filePath;
        }

        public void AddFileInfo(string resFileName)
        {
            // Precondition: the name is not listed yet, so each name appears in the list once.
            XLogger.Assert(!_resFileList.Contains(resFileName));
            _resFileList.Add(resFileName);
        }

        public void DelFileInfo(string resFileName)
        {
            // Precondition: the name is already listed.
            XLogger.Assert(_resFileList.Contains(resFileName));
            _resFileList.Remove(resFileName);
        }

        public void DelFileAndInfo(string resFileName)
        {
            // Deletes the file if it is present. The entry is removed in every case, even when the
            // path could not be built.
            string fileFullPath = GetCombineFilePath(resFileName);
            if(fileFullPath != null)
            {
                if(File.Exists(fileFullPath)){
                    File.Delete(fileFullPath);
                }
            }
            _resFileList.Remove(resFileName);
        }

        public void UpdateFileInfo(string resFileName)
        {
            // Moves a listed name to the newest end. An unlisted name only produces a warning and
            // is not added.
            if (_resFileList.Remove(resFileName))
            {
                _resFileList.Add(resFileName);
            }
            else
            {
                XLogger.Warning("UpdateFileInfo {0} not exist in list", resFileName);
            }            
        }

        /// <summary>
        /// Deletes from the head of the list, the least recently used end, and returns how many
        /// entries were removed. With isAll false, removeNum is the count minus _maxFileNum. For
        /// example, 20 entries with a maximum of 16 give 4, so indices 3, 2, 1 and 0 are removed.
        /// At or under the maximum, removeNum is zero or negative and nothing happens.
        /// </summary>
        public int RemoveFiles(bool isAll = false)
        {
            int totalDelCount = 0;
            int totalInfoCount = _resFileList.Count;
            int removeNum = 0;

            if(isAll)
            {
                removeNum = totalInfoCount;
            }
            else
            {
                removeNum = totalInfoCount - _maxFileNum;
            }

            // 删除列表头部较老的资源
            for(int i = removeNum - 1; i >= 0; i--)
            {
                // The loop walks backwards so that RemoveAt never shifts indices not yet visited.
                bool isRemove = true;
                try
                {
                    string filePath = Path.Combine(_resFileDir, _resFileList[i]);
                    if(File.Exists(filePath))
                    {                        
                        File.Delete(filePath);
                    }
                }
                catch(Exception e)
                {
                    XLogger.Error("RemoveFile error, curidx:{0},curFileName:{1} ({2})", i, _resFileList[i], e.Message);
                    // A file whose deletion throws keeps its entry, so it stays listed and is not
                    // counted.
                    isRemove = false;
                }
                if(isRemove)
                {
                    _resFileList.RemoveAt(i);
                    totalDelCount++;
                }
            }            
            return totalDelCount;
        }


        // 如果从目录文件中删除了一部分文件，则需要保存目录文件
        public void Clean(bool isAll = false)
        {
            int totalDelCount = RemoveFiles(isAll);
            if(totalDelCount > 0)
            {
                Save();
            }
        }

        // 清理不存在的文件条目
        // 清理列表中文件数量超过_maxFileNum数目的文件条目
        public void RealFileClean()
        {
            bool isModify = false;
            int totalInfoCount = _resFileList.Count;
            // 清理不存在的文件条目
            for (int i = totalInfoCount - 1; i >= 0; i--)
            {
                try
                {
                    string filePath = Path.Combine(_resFileDir, _resFileList[i]);
                    if (!File.Exists(filePath))
                    {
                        _resFileList.RemoveAt(i);
                        isModify = true;
                    }
                }
                catch(Exception e)
                {
                    XLogger.Error("RealFileClean error, {0}, {1} ({2})",_resFileDir,  _resFileList[i], e.Message);
                    // An entry whose path cannot be checked is dropped as if the file were
                    // missing.
                    _resFileList.RemoveAt(i);
                    isModify = true;
                }                
            }
        
            // 清理列表中文件数量超过_maxFileNum数目的文件条目
            DirectoryInfo di = new DirectoryInfo(_resFileDir);
            // GetFiles lists only files directly inside _resFileDir, not files in its
            // subdirectories.
            FileInfo[] diResFiles = di.GetFiles();
            int diResCount = diResFiles.Length;
            // Example: 20 files on disk with a maximum of 16 give diCutNum 4. After sorting by
            // last access time, the first 4 are deleted and files 4 to 19 are kept.
            int diCutNum = diResCount - _maxFileNum;
            if(diCutNum > 0)
            {
                Array.Sort(diResFiles, _tmpATC);
                // 删除较老的文件
                for (int i = 0; i < diCutNum; i++)
                {
                    try
                    {
                        diResFiles[i].Delete();
                        // List entries are matched here against the bare file name.
                        _resFileList.Remove(diResFiles[i].Name);
                        isModify = true;
                    }
                    catch (Exception e)
                    {
                        XLogger.Error("Delete {0} error ({1})", diResFiles[i], e.Message);
                    }
                }
            }
            else
            {
                // Reset so the loop below visits every file when nothing was cut.
                diCutNum = 0;
            }

            // 保留较新的资源
            for (int i = diCutNum; i < diResCount; i++)
            {
                // Files that exist on disk but are not listed are appended in ascending access
                // order, so the newest land at the end, matching the order of the list.
                if(!_resFileList.Contains(diResFiles[i].Name))
                {                    
                    _resFileList.Add(diResFiles[i].Name);
                    isModify = true;
                }
            }
            if(isModify)
            {
                Save();
            }
        }

        /// <summary>
        /// Compares by LastAccessTime ascending. Anything that is not a FileInfo compares as equal.
        /// </summary>
        private sealed class AccessTimeComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                FileInfo xFile = x as FileInfo;
                FileInfo yFile = y as FileInfo;

                if(xFile != null && yFile != null)
                {
                    return xFile.LastAccessTime.CompareTo(yFile.LastAccessTime);
                }
                return 0;
            }
        }

        #endregion
    }
}
