/*
 * Holds one resource line of a version list as a file path, a version value, a byte size and an
 * svn number, and converts it to and from the comma-separated text "path,version,size,svn".
 * CreateFromStr parses one line and ToVersionStr writes the same four fields back in the same
 * order, so a written line parses back into an equal entry. Bad lines are logged and yield null
 * rather than an entry.
 */
using System;
using UnityEngine;


namespace Game.UpdateSys
{
    public class GameResVerEntry : GameVersionEntry
    {
        #region Attributes

        private string _filePath;
        private int _byteSize;
        private int _svnVersion;

        public string filePath { get { return _filePath; } }
        public int byteSize { get { return _byteSize; } }
        public int svnVersion { get { return _svnVersion; } }

        #endregion

        public GameResVerEntry(string filePath, object vertion, int byteSize, int svnVersion)
            : base(vertion)
        {
            _filePath = filePath;
            _byteSize = byteSize;
            _svnVersion = svnVersion;
        }

        /// <summary>
        /// Builds a new entry from the same four values; GameVersionMgr stores clones so that later
        /// version writes on a stored entry leave the source entry untouched.
        /// </summary>
        public GameResVerEntry Clone()
        {
            return new GameResVerEntry(_filePath, _version, _byteSize, _svnVersion);
        }

        public override string ToVersionStr()
        {
            return string.Format("{0},{1},{2},{3}", _filePath, _version, _byteSize, _svnVersion);
        }

        /// <summary>
        /// Example: "ui/main.ab,3f2c,1024,57" splits into four fields, with 1024 parsed as the size
        /// and 57 as the svn number, while the version stays the string "3f2c". A line with a
        /// trailing comma gives five fields and is rejected, as is a path that contains a comma.
        /// </summary>
        public static GameResVerEntry CreateFromStr(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            char seperator = ',';
            if (str.IndexOf(seperator) < 0)
            {
                Debug.LogError(string.Format("非法的版本信息字符串（没有【{1}】分隔符）：{0}", str, seperator));
                return null;
            }

            string[] strList = str.Split(seperator);
            if (4 != strList.Length)
            {
                Debug.LogError(string.Format("非法的版本信息字符串（属性数不足{1}）：{0}", str, 4));
                return null;
            }

            // The initial 1 is never returned: either the parse overwrites it or the catch returns
            // null.
            int byteSize = 1;
            try
            {
                byteSize = int.Parse(strList[2]);
            }
            catch (Exception)
            {
                Debug.LogError(string.Format("非法的版本信息字符串（文件大小格式出错{0})", str));
                return null;
            }

            return new GameResVerEntry(strList[0], strList[1], byteSize, int.Parse(strList[3]));                   // svn版本
        }
    }
}
