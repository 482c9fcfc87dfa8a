/*
 * Loads the loading-tips data file through a coroutine. Init builds a success callback and a
 * failure callback that logs the configured path. It then passes the path and both callbacks to
 * SimpleLoader.Load and runs that through CoroutineMgr, yielding the result before a final true.
 * The single instance is created eagerly and reached through the static instance property.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zero.ZeroEngine.Base;

namespace Game.DataManager
{
    public class LoadingTipsMgr
    {
        /// <summary>
        /// key为Tips id，value为Tips 属性字典 key为属性名 value为值对象
        /// </summary>
        Dictionary<uint, object> _tipsDict;

        /// <summary>
        /// Created when the class is first used. The private constructor keeps this the only
        /// instance, so every caller shares the same _tipsDict.
        /// </summary>
        private static readonly LoadingTipsMgr _instance = new LoadingTipsMgr();

        public static LoadingTipsMgr instance
        {
            get { return _instance; }
        }

        private LoadingTipsMgr()
        {
            
        }

        public IEnumerator Init()
        {
            var coroutineMgr = CoroutineMgr.instance;
            var simpleLoader = SimpleLoader.instance;
            var url = GameCommPaths.LoadingTipsDataFilePath;
            SimpleLoader.OnLoaded onSuccess = (obj, www) =>
            {
            };
            SimpleLoader.OnLoadFailed onFail = msg =>
            {
                // Logs the configured path rather than the msg the loader supplies.
                XLogger.Error("文件加载失败，url：{0}", GameCommPaths.LoadingTipsDataFilePath);
            };
            // Callers that yield on Init resume after whatever StartCorountine returns has been
            // yielded and then true.
            yield return coroutineMgr.StartCorountine(simpleLoader.Load(url, onSuccess, onFail, null, true));
            yield return true;
        }

        public string GetRandomTips()
        {
            return "";
        }

    }
}
