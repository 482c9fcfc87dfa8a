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
        /// Callbacks run once, when all three lists count as loaded.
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

        /// <summary>
        /// Calling this again after loading finishes runs any callbacks added since then.
        /// </summary>
        public static void LoadWorld()
        {
            if (CheckLoadCompleted()) return;

            // Only the name list is actually loaded. The chat and white-name flags are set here,
            // so the name list alone decides completion.
            _bChatFilterStrLoaded = true;
            _bWhiteNameFilterStrLoaded = true;
            
			ResManager.Instance.SimLoadAB(URL2, LoadNameFilterComplete);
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

            // The callbacks are cleared after they run, so each one fires at most once.
            if (LoadComplete != null)
            {
                LoadComplete();
                LoadComplete = null;
            }
            return true;
        }

        private static void LoadNameFilterComplete(UnityEngine.Object asset)
        {
            XLogger.Assert(asset, "SetUpCallBack asset is null");
			AssetBundle assetbundle = asset as AssetBundle;
			// The list is separated by '、'. Unload(true) is safe next because the text is already
			// copied into strings.
			nameFilterString = assetbundle.GetMainAsset().ToString().Split(new char[] { '、' });
			assetbundle.Unload(true);
			for (int i = 0; i < nameFilterString.Length; i++)
			{
				// An empty entry would match every string, and Replace throws on an empty search
				// value. Empty entries are therefore replaced with a fixed word.
				if (nameFilterString[i] == null || nameFilterString[i].Length <= 0)
				{
					nameFilterString[i] = "bitch";
				}
			}
			_bNameFilterStrLoaded = true;
			CheckLoadCompleted();
        }

        /// <summary>
        /// 用数组来判断不合法字符，替换成**
        /// 并返回改变后的str
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ContainWord(string str, FilterType filtertype = FilterType.NAME)
        {
            for (int i = 0; i < nameFilterString.Length; i++)
            {
                if (str.Contains(nameFilterString[i]))
                {
                    str = str.Replace(nameFilterString[i], "**");
                }
            }
            return str;
        }

        /// <summary>
        /// Deletes matches instead of masking them.
        /// </summary>
        public static string FilterContent(string str, FilterType filtertype = FilterType.NAME)
        {
            for (int i = 0; i < nameFilterString.Length; i++)
            {
                if (str.Contains(nameFilterString[i]))
                {
                    str = str.Replace(nameFilterString[i], "");
                }
            }
            return str;
        }

        public static bool ContainsFilter(string str, FilterType filtertype = FilterType.NAME)
        {
            for (int i = 0; i < nameFilterString.Length; i++)
            {
                if (str.Contains(nameFilterString[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks only the single symbols in FilterCh, not the word lists.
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
