/*
 * Turns the whole text of a version list into three parts: the major version, a resource
 * dictionary and an update-package dictionary, each dictionary keyed by file path. Each line is
 * sorted by its first character. Lines starting with '#' that contain "#version" set the major
 * version, other '#' lines become package entries, and every other non-empty line becomes a
 * resource entry. Lines that fail to parse are dropped, since their CreateFromStr returns null.
 */
using Plugins;
using System;
using System.Collections.Generic;
using Zero.ZeroEngine.Base;
using UnityEngine;


namespace Game.UpdateSys
{
    public class GameVersionEntryUtils
    {
        /// <summary>
        /// 从string中加载版本信息（GameResVer，GameUpdatePkg，GameMajorVer）
        /// </summary>
        /// <param name="str"></param>
        /// <param name="majorVer"></param>
        /// <param name="resVerEntryList"></param>
        /// <param name="updatePkgEntryList"></param>
        public static void LoadVersionsInfoFromStr(string str, out GameMajorVersion majorVer, out Dictionary<string, GameResVerEntry> resVerEntryList, out Dictionary<string, GameUpdatePkgVerEntry> updatePkgEntryList)
        {
            // The outputs are assigned before the empty check, so null or empty input still yields
            // a "???" major version and two empty, non-null dictionaries.
            majorVer = new GameMajorVersion("???");
            resVerEntryList = new Dictionary<string, GameResVerEntry>();
            updatePkgEntryList = new Dictionary<string, GameUpdatePkgVerEntry>();

            if(string.IsNullOrEmpty(str))
                return;

            // Windows的换行表示为"\r\n"
            str = str.Replace('\r', ' ');
            // Because '\r' became a space, a CRLF line such as "a,b,1,2\r" ends in "2 ". int.Parse
            // accepts that trailing space, so the last numeric field still parses.
            string[] lineList = str.Split('\n');
            foreach(string line in lineList) 
            {
                if (string.IsNullOrEmpty(line))
                    continue;

                // IndexOf('#') == 0 means the line starts with '#'. "#version" may appear anywhere
                // in such a line to make it the major-version line.
                if (line.IndexOf('#') == 0)                         // 升级文件
                {
                    if (line.IndexOf("#version") < 0)
                    {
                        GameUpdatePkgVerEntry entry = GameUpdatePkgVerEntry.CreateFromStr(line);
                        // Dictionary.Add throws ArgumentException when the same file path appears
                        // on two package lines, and the same happens below for resource lines.
                        if (entry != null)
                            updatePkgEntryList.Add(entry.filePath, entry);
                    }
                    else                                            // 大版本
                        majorVer = GameMajorVersion.CreateFromStr(line);
                }
                else                                                // 普通资源
                {
                    GameResVerEntry entry = GameResVerEntry.CreateFromStr(line);
                    if(entry != null)
                        resVerEntryList.Add(entry.filePath, entry);
                }
            }
        }

        /// <summary>
        /// Derives a version value from raw file bytes through MD5Hash.Get.
        /// </summary>
        public static object GenVersion(byte[] content)
        {
            return MD5Hash.Get(content);
        }
    }
}
