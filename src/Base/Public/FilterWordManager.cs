/*
 * Loads three word lists from asset bundles through ResManager and answers filter queries against
 * them. LoadWorld starts all three loads. Each completion callback stores its list, sets its flag
 * and calls CheckLoadCompleted, which runs the LoadComplete callbacks once all three flags are set
 * and then clears them. The query methods read chatFilterString or nameFilterString, which stay
 * null until their loads finish, so the loads must complete first.
 */
using Zero.ZeroEngine.Base;
using UnityEngine;
using System;

namespace Base.Public
{
    public class FilterWordManager
    {

        private static string URL = "XG/Xml/chatfilters_zh";
        private static string URL2 = "XG/Xml/namefilters_zh";
        private static string URL3 = "XG/Xml/whitename_filter";

        private static bool _bChatFilterStrLoaded = false;
        private static bool _bNameFilterStrLoaded = false;
        private static bool _bWhiteNameFilterStrLoaded = false;
        public static System.Action LoadComplete;

        public enum FilterType
        {
            NAME = 1,
            CHAT = 2
        }

        public static string[] FilterCh = new string[]{
            "~", "#", "$", "%", "^", "&", "*", "(", ")", "=", "@"
        };

        public static string[] chatFilterString;

        public static string[] nameFilterString;
        public static string whiteNameFilterString;
        
        /// <summary>
        /// Callbacks queue up in LoadComplete until the loads finish; after that they run only when
        /// LoadWorld or a load completion calls CheckLoadCompleted again.
        /// </summary>
        public static void AddLoadCompletedCallback(System.Action callback)
        {
            if (LoadComplete != null)
            {
                LoadComplete += callback;
            }
            else
            {
                LoadComplete = callback;
            }
        }

        public static void LoadWorld()
        {
            // When everything is already loaded, this fires any queued callbacks at once and skips
            // reloading.
            if (CheckLoadCompleted()) return;

			ResManager.Instance.SimLoadAB(URL, LoadChatFilterComplete);
			ResManager.Instance.SimLoadAB(URL2, LoadNameFilterComplete);
			ResManager.Instance.SimLoadAB(URL3, LoadWhiteNameFilterComplete);
        }

        /// <summary>
        /// 检查是否已经完成过滤词的加载
        /// </summary>
        /// <returns></returns>
        private static bool CheckLoadCompleted()
        {
            if (!_bChatFilterStrLoaded || !_bNameFilterStrLoaded || !_bWhiteNameFilterStrLoaded)
            {
                return false;
            }

            // The delegate is cleared after firing so each queued callback runs once.
            if (LoadComplete != null)
            {
                LoadComplete();
                LoadComplete = null;
            }
            return true;
        }

        private static void LoadChatFilterComplete(UnityEngine.Object asset)
        {
			chatFilterString = ReadWordList(asset);
			_bChatFilterStrLoaded = true;
			CheckLoadCompleted();
        }

        private static void LoadNameFilterComplete(UnityEngine.Object asset)
        {
			nameFilterString = ReadWordList(asset);
			_bNameFilterStrLoaded = true;
			CheckLoadCompleted();
        }

        private static void LoadWhiteNameFilterComplete(UnityEngine.Object asset)
        {
            XLogger.Assert(asset, "SetUpCallBack asset is null");
			AssetBundle assetbundle = asset as AssetBundle;
			// The text is read before Unload(true), which also destroys objects loaded from the
			// bundle.
			whiteNameFilterString = assetbundle.GetMainAsset().ToString();
			assetbundle.Unload(true);
			_bWhiteNameFilterStrLoaded = true;
			CheckLoadCompleted();
        }

        private static string[] ReadWordList(UnityEngine.Object asset)
        {
            XLogger.Assert(asset, "SetUpCallBack asset is null");
			AssetBundle assetbundle = asset as AssetBundle;
			// Words are separated by the ideographic comma; consecutive or trailing separators
			// leave empty entries.
			string[] words = assetbundle.GetMainAsset().ToString().Split(new char[] { '、' });
			assetbundle.Unload(true);
			for (int i = 0; i < words.Length; i++)
			{
				// An empty entry would match every string in Contains and makes String.Replace
				// throw, so it is swapped for a fixed placeholder word.
				if (words[i] == null || words[i].Length <= 0)
				{
					words[i] = "bitch";
				}
			}
			return words;
        }

        /// <summary>
        /// 用数组来判断不合法字符，替换成**
        /// 并返回改变后的str
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ContainWord(string str, FilterType filtertype = FilterType.NAME)
        {
            // The default is the name list; words are replaced one pass in list order, so text
            // produced by one replacement is checked only against later words.
            string[] words = filtertype == FilterType.CHAT ? chatFilterString : nameFilterString;
            for (int i = 0; i < words.Length; i++)
            {
                if (str.Contains(words[i]))
                {
                    str = str.Replace(words[i], "**");
                }
            }
            return str;
        }

        public static string FilterContent(string str, FilterType filtertype = FilterType.NAME)
        {
            string[] words = filtertype == FilterType.CHAT ? chatFilterString : nameFilterString;
            for (int i = 0; i < words.Length; i++)
            {
                if (str.Contains(words[i]))
                {
                    // Removal can join neighbouring text into a new match that only later words
                    // are checked against; with the list ["ab","c"], "acb" becomes "ab".
                    str = str.Replace(words[i], "");
                }
            }
            return str;
        }

        public static bool ContainsFilter(string str, FilterType filtertype = FilterType.NAME)
        {
            string[] words = filtertype == FilterType.CHAT ? chatFilterString : nameFilterString;
            for (int i = 0; i < words.Length; i++)
            {
                if (str.Contains(words[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks only the fixed symbols in FilterCh, independent of the loaded lists.
        /// </summary>
        public static bool ContainsFilterCh(string str)
        {
            for (int i = 0; i < FilterCh.Length; i++)
            {
                if (str.Contains(FilterCh[i]))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
