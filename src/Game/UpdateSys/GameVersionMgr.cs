/*
 * A single shared instance keeps two copies of the version lists, one local and one from the
 * server. Init loads the local list from a file under FileUtils.resRoot and the server list
 * through SimpleLoader. Once Init has run, the query methods compare server entries against local
 * ones. The Mark methods, UpdateResVersByStr and UpdateMajorVersion change the local dictionaries
 * and then rewrite the whole local file through UpdateLocalVersionFile. When isCheckVersion is
 * false, most methods return early with a neutral result: nothing needs updating, and every file
 * counts as the same version as the server.
 */
using Plugins;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Zero.ZeroEngine.Base;


namespace Game.UpdateSys
{
    public class GameVersionMgr
    {
        #region Attributes

        /// <summary>
        /// Created once when the class is first used; the private constructor keeps it the only
        /// instance.
        /// </summary>
        public static readonly GameVersionMgr _instance = new GameVersionMgr();

        /// <summary>
        /// ASCII encoding turns any non-ASCII character in a path or version into '?' when the
        /// local file is written.
        /// </summary>
        private static Encoding _versionFileEncoding = Encoding.ASCII;

        private GameMajorVersion _localMajorVer;
        /// <summary>
        /// These initial dictionaries are replaced during Init, because the out parameters assign
        /// new ones. A reference taken through localResVerDict or the other properties before Init
        /// points at a dictionary that is no longer used.
        /// </summary>
        private Dictionary<string, GameResVerEntry> _localResVerDict = new Dictionary<string, GameResVerEntry>();
        private Dictionary<string, GameUpdatePkgVerEntry> _localPkgVerDict = new Dictionary<string, GameUpdatePkgVerEntry>();

        private GameMajorVersion _serverMajorVer;
        private Dictionary<string, GameResVerEntry> _serverResVerDict = new Dictionary<string, GameResVerEntry>();
        private Dictionary<string, GameUpdatePkgVerEntry> _serverPkgVerDict = new Dictionary<string, GameUpdatePkgVerEntry>();

        /// <summary>
        /// 强制即时更新
        /// 如果一次性更新出错：可强制关闭此功能，之后可通过更新包功能进行补丁升级
        /// </summary>
        public bool isCheckVersion = true;

        public static GameVersionMgr instance { get { return _instance; } }
        private GameVersionMgr() { }

        public Dictionary<string, GameResVerEntry> localResVerDict { get { return _localResVerDict; } }
        public Dictionary<string, GameUpdatePkgVerEntry> localPkgVerDict { get { return _localPkgVerDict; } }

        public Dictionary<string, GameResVerEntry> serverResVerDict { get { return _serverResVerDict; } }
        public Dictionary<string, GameUpdatePkgVerEntry> serverPkgVerDict { get { return _serverPkgVerDict; } }

        #endregion

        #region 初始化
        /// <summary>
        /// Coroutine. If the local file is missing, the local side becomes a "???" major version
        /// with empty dictionaries. If the server load fails, the server dictionaries stay as they
        /// were and _serverMajorVer stays null; after that IsNeedToUpdate reports false for every
        /// path and CollectUpdatePkgs returns nothing.
        /// </summary>
        public IEnumerator Init()
        {
            if (!isCheckVersion)
                yield break;

            // Load Local GameVersion

            string localVerFileRealPath = string.Format("{0}/{1}", FileUtils.resRoot, DriverCommPaths.GameVersionFilePath_local);
            string localVersionContent = null;
            if (FileUtils.IsFileExists(localVerFileRealPath))
            {
                localVersionContent = FileUtils.ReadTxtFromFile(localVerFileRealPath);
            }
            // Writes straight into the fields through out, replacing the local major version and
            // both local dictionaries.
            GameVersionEntryUtils.LoadVersionsInfoFromStr(localVersionContent, out _localMajorVer, out _localResVerDict, out _localPkgVerDict);


            // The success delegate parses the loaded text into the three server fields. The
            // failure delegate only logs the path.
            yield return CoroutineMgr.instance.StartCorountine(SimpleLoader.instance.Load(DriverCommPaths.GameVersionFilePath
                , delegate(UnityEngine.Object obj, WWW www)
                {
                    TextAsset ta = obj as TextAsset;
                    String serverVersionContent = ta.text;
                    GameVersionEntryUtils.LoadVersionsInfoFromStr(serverVersionContent, out _serverMajorVer, out _serverResVerDict, out _serverPkgVerDict);
                }

                , delegate(string msg)
                {
                    Zero.ZeroEngine.Base.XLogger.Error("文件加载失败，url：{0}", DriverCommPaths.GameVersionFilePath);
                }
                , null
                , true
                )
            );
            yield return true;
        }

        /// <summary>
        /// Selects the server packages whose path contains "updatePackage_" followed by the local
        /// major version. totalSize adds up every matching package, while pkgListSize and pkgList
        /// cover only those that are missing locally or have a different version. Example: local
        /// major "1.2", server packages updatePackage_1.2_a at 100 bytes (same locally) and
        /// updatePackage_1.2_b at 50 bytes (absent locally) give totalSize 150, pkgListSize 50, and
        /// a list holding only b.
        /// </summary>
        public void CollectUpdatePkgs(out List<GameUpdatePkgVerEntry> pkgList, out int pkgListSize, out int totalSize)
        {
            pkgList = new List<GameUpdatePkgVerEntry>();
            pkgListSize = 0;
            totalSize = 0;

            if (!isCheckVersion)
                return;

            // _serverMajorVer is still null when the server list failed to load, so nothing is
            // collected in that case.
            if (_localMajorVer == null || _serverMajorVer == null)
                return;

            string currUpdatePkgKey = string.Format("updatePackage_{0}", _localMajorVer.version);
            foreach (KeyValuePair<string, GameUpdatePkgVerEntry> entry in _serverPkgVerDict)
            {
                if (entry.Key.IndexOf(currUpdatePkgKey) < 0)
                    continue;

                totalSize += entry.Value.byteSize;

                if (!_localPkgVerDict.ContainsKey(entry.Key) || !entry.Value.IsTheSameVersionWith(_localPkgVerDict[entry.Key]))
                {
                    pkgListSize += entry.Value.byteSize;
                    pkgList.Add(entry.Value);
                }
            }
        }

        /// <summary>
        /// Each line of str is parsed in the resource format. For a path already known locally,
        /// only the version is replaced, and the stored size and svn number are kept. A new path is
        /// added as a clone of the parsed line whether or not the server list knows it; when the
        /// server list lacks it, a warning is logged. This method does not check isCheckVersion,
        /// and it writes the file once, after the whole batch.
        /// </summary>
        public void UpdateResVersByStr(string str)
        {
            List<GameResVerEntry> resVerList = GenResVerDictByStr(str);
            for (int i = 0; i < resVerList.Count; ++i)
            {
                GameResVerEntry entry = resVerList[i];

                if (_localResVerDict.ContainsKey(entry.filePath))
                {
                    _localResVerDict[entry.filePath].version = entry.version;
                }
                else
                {
                    GameResVerEntry serverEntry = null;
                    if (!_serverResVerDict.TryGetValue(entry.filePath, out serverEntry))
                    {
                        serverEntry = entry.Clone();
                        Zero.ZeroEngine.Base.XLogger.Warning("GameVersion(server)中没有此文件的版本信息：{0}，此文件版本信息存在于更新包中", entry.filePath);
                    }
                    _localResVerDict.Add(entry.filePath, entry.Clone());
                }
            }

            UpdateLocalVersionFile();
        }

        /// <summary>
        /// Copies the server's version for this package into the local records. A package unknown
        /// to the server is logged, and in that case the file is not rewritten.
        /// </summary>
        public void MarkPkgUpdated(string pkgFilePath)
        {
            GameUpdatePkgVerEntry serverEntry = null;
            if (!_serverPkgVerDict.TryGetValue(pkgFilePath, out serverEntry))
            {
                Zero.ZeroEngine.Base.XLogger.Warning("服务器GameVersion中没有此更新包的版本信息：{0}", pkgFilePath);
                return;
            }

            if (_localPkgVerDict.ContainsKey(pkgFilePath))
            {
                _localPkgVerDict[pkgFilePath].version = serverEntry.version;
            }
            else
            {
                _localPkgVerDict.Add(pkgFilePath, serverEntry.Clone());
            }

            UpdateLocalVersionFile();
        }
        #endregion

        /// <summary>
        /// 判断资源是否需要更新
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool IsNeedToUpdate(string filePath)
        {
            if (!isCheckVersion)
                return false;

            GameVersionEntry serverEntry = GetServerVersionEntry(filePath);
            if (null == serverEntry)
                return false;

            GameVersionEntry localEntry = GetLocalVersionEntry(filePath);
            return !serverEntry.IsTheSameVersionWith(localEntry);
        }

        public object GetServerVersion(string filePath)
        {
            if (!isCheckVersion)
                return null;

            GameVersionEntry entry = GetServerVersionEntry(filePath);
            if (null == entry)
                return null;

            return entry.version;
        }

        public bool IsTheSameVersionWithServer(string filePath, object fileVersion)
        {
            if (!isCheckVersion)
                return true;

            // A file unknown to the server is treated as current, as in IsNeedToUpdate.
            GameVersionEntry serverEntry = GetServerVersionEntry(filePath);
            if (null == serverEntry)
                return true;
            return serverEntry.IsTheSameVersion(fileVersion);
        }

        /// <summary>
        /// Goes through every server resource path. For each one IsNeedToUpdate finds the resource
        /// entry first, so the list holds exactly the server resource entries that differ from
        /// local ones, and byteSizeTotal is their summed size.
        /// </summary>
        public void CollectNeedToUpdateGameReses(out List<GameResVerEntry> list, out int byteSizeTotal)
        {
            list = new List<GameResVerEntry>();
            byteSizeTotal = 0;

            if (!isCheckVersion)
                return;

            foreach (string key in _serverResVerDict.Keys)
            {
                if (! IsNeedToUpdate(key))
                    continue;

                GameResVerEntry entry = _serverResVerDict[key];
                list.Add(entry);
                byteSizeTotal += entry.byteSize;
            }
        }

        /// <summary>
        /// GetServerVersionEntry may return a package entry, which the 'as' cast turns into null.
        /// Package paths are therefore ignored here and need MarkPkgUpdated instead. Like
        /// MarkPkgUpdated, only the version of an existing local entry is overwritten.
        /// </summary>
        public void MarkUpdated(string filePath)
        {
            if (!isCheckVersion)
                return;

            GameResVerEntry serverEntry = GetServerVersionEntry(filePath) as GameResVerEntry;
            if (null == serverEntry)
                return;

            if (_localResVerDict.ContainsKey(filePath))
            {
                _localResVerDict[filePath].version = serverEntry.version;
            }
            else
            {
                _localResVerDict.Add(filePath, serverEntry.Clone());
            }

            UpdateLocalVersionFile();
        }

        /// <summary>
        /// Returns without writing when both major versions exist and match. Otherwise the local
        /// major version takes the server value, or becomes null when the server has none. All
        /// local package records are then cleared, so CollectUpdatePkgs treats every package for
        /// the new major version as not yet installed.
        /// </summary>
        public void UpdateMajorVersion()
        {
            if (!isCheckVersion)
                return;

            if (_localMajorVer != null &&
                _serverMajorVer != null && _localMajorVer.IsTheSameVersionWith(_serverMajorVer))
                return;

            if (_serverMajorVer != null)
            {
                if (_localMajorVer != null)
                    _localMajorVer.version = _serverMajorVer.version;
                else
                    _localMajorVer = new GameMajorVersion(_serverMajorVer.version);
            }
            else
            {
                _localMajorVer = null;
            }

            _localPkgVerDict.Clear();

            UpdateLocalVersionFile();
        }

        #region 私有函数
        /// <summary>
        /// Resource entries are checked before package entries, so a path present in both resolves
        /// to the resource entry. A miss logs a warning and returns null.
        /// </summary>
        private GameVersionEntry GetServerVersionEntry(string filePath)
        {
            GameResVerEntry resVerEntry = null;
            if (_serverResVerDict.TryGetValue(filePath, out resVerEntry))
                return resVerEntry;

            GameUpdatePkgVerEntry pkgEntry = null;
            if (_serverPkgVerDict.TryGetValue(filePath, out pkgEntry))
                return pkgEntry;

            Zero.ZeroEngine.Base.XLogger.Warning("GameVersion(server)中找不到此文件的版本信息：{0}", filePath);
            return null;
        }

        /// <summary>
        /// Same lookup order as GetServerVersionEntry, applied to the local dictionaries.
        /// </summary>
        private GameVersionEntry GetLocalVersionEntry(string filePath)
        {
            GameResVerEntry resVerEntry = null;
            if (_localResVerDict.TryGetValue(filePath, out resVerEntry))
                return resVerEntry;

            GameUpdatePkgVerEntry pkgEntry = null;
            if (_localPkgVerDict.TryGetValue(filePath, out pkgEntry))
                return pkgEntry;

            Zero.ZeroEngine.Base.XLogger.Warning("GameVersion(local)中找不到此文件的版本信息：{0}", filePath);
            return null;
        }

        /// <summary>
        /// Treats every non-empty line as a resource line. A null str throws at Replace, because
        /// nothing guards it here.
        /// </summary>
        private List<GameResVerEntry> GenResVerDictByStr(string str)
        {
            List<GameResVerEntry> entryList = new List<GameResVerEntry>();

            // Windows的换行表示为"\r\n"
            str = str.Replace('\r', ' ');
            string[] lineList = str.Split('\n');
            for (int i = 0; i < lineList.Length; ++i)
            {
                string line = lineList[i];
                if (string.IsNullOrEmpty(line))
                    continue;

                GameResVerEntry entry = GameResVerEntry.CreateFromStr(line);
                if (entry != null)
                    entryList.Add(entry);
            }

            return entryList;
        }

        /// <summary>
        /// Lines are joined by "\n" with no trailing newline, in the dictionary's enumeration
        /// order.
        /// </summary>
        private string GenResVersionsContentByDict(Dictionary<string, GameResVerEntry> dict)
        {
            List<string> lineList = new List<string>();
            foreach (KeyValuePair<string, GameResVerEntry> kvp in dict)
            {
                string line = kvp.Value.ToVersionStr();
                lineList.Add(line);
            }
            return string.Join("\n", lineList.ToArray());
        }

        private string GenPkgVersionsContentByDict(Dictionary<string, GameUpdatePkgVerEntry> dict)
        {
            List<string> lineList = new List<string>();
            foreach (KeyValuePair<string, GameUpdatePkgVerEntry> kvp in dict)
            {
                string line = kvp.Value.ToVersionStr();
                lineList.Add(line);
            }
            return string.Join("\n", lineList.ToArray());
        }
        #endregion

        #region 读写LocalGameVersion文件

        /// <summary>
        /// Writes resource lines, then the major-version line, then package lines, joined by "\n".
        /// An empty part leaves an empty line, which LoadVersionsInfoFromStr skips on reload. The
        /// whole file is replaced on every call.
        /// </summary>
        private void UpdateLocalVersionFile()
        {
            string resVersions = _localResVerDict.Count > 0 ? GenResVersionsContentByDict(_localResVerDict) : "";
            string majorVersion = _localMajorVer != null ? _localMajorVer.ToVersionStr() : "";
            string pkgVersions = _localPkgVerDict.Count > 0 ? GenPkgVersionsContentByDict(_localPkgVerDict) : "";
            string fileContent = string.Format("{0}\n{1}\n{2}", resVersions, majorVersion, pkgVersions);
            FileUtils.CreateBinFile(string.Format("{0}/{1}", FileUtils.resRoot, DriverCommPaths.GameVersionFilePath_local), _versionFileEncoding.GetBytes(fileContent));
        }
        #endregion
    }
}
