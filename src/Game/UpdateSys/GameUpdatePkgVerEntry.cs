/*
 * Holds one update-package line of a version list as a file path, a version value and a byte size,
 * written as "#path,version,size". The leading '#' marks package lines apart from resource lines.
 * CreateFromStr drops that first character and expects exactly three comma-separated fields; it
 * logs the problem and returns null for anything else.
 */
using System;
using UnityEngine;


namespace Game.UpdateSys
{
    public class GameUpdatePkgVerEntry : GameVersionEntry
    {
        #region Attributes

        private string _filePath;
        private int _byteSize;

        public string filePath { get { return _filePath; } }
        public int byteSize { get { return _byteSize; } }

        #endregion

        public GameUpdatePkgVerEntry(string filePath, object vertion, int byteSize) :
            base(vertion)
        {
            _filePath = filePath;
            _byteSize = byteSize;
        }

        /// <summary>
        /// Builds a new entry from the same three values, so callers can store it and change its
        /// version without affecting the source.
        /// </summary>
        public GameUpdatePkgVerEntry Clone()
        {
            return new GameUpdatePkgVerEntry(_filePath, _version, _byteSize);
        }

        public override string ToVersionStr()
        {
            return string.Format("#{0},{1},{2}", _filePath, _version, _byteSize);
        }

        /// <summary>
        /// Example: "#updatePackage_1.2_a.zip,9b1e,2048" loses its '#', then splits into the path,
        /// the version "9b1e" and the size 2048.
        /// </summary>
        public static GameUpdatePkgVerEntry CreateFromStr(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            // The first character is removed whatever it is, so only strings that already start
            // with '#' give the right path. A single-character input becomes empty here and then
            // fails the separator check.
            str = str.Substring(1, str.Length - 1);

            char seperator = ',';
            if (str.IndexOf(seperator) < 0)
            {
                Debug.LogError(string.Format("非法的版本信息字符串（没有【{1}】分隔符）：{0}", str, seperator));
                return null;
            }

            string[] strList = str.Split(seperator);
            if (3 != strList.Length)
            {
                Debug.LogError(string.Format("非法的版本信息字符串（属性数不足{1}）：{0}", str, 3));
                return null;
            }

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

            return new GameUpdatePkgVerEntry(strList[0], strList[1], byteSize);
        }
    }
}
