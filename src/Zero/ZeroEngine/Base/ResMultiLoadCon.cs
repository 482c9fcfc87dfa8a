/*
 * Starts loads for several paths at once, each with its own loader from ResLoadConfig, and
 * collects the results by index. The index travels as the load param, so each result lands in its
 * own slot whatever order the loads finish in. The all-done callback fires when the number of
 * completions reaches the number of paths.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zero.ZeroEngine.Base
{
    // 资源并发加载
    public class ResMultiLoadCon
    {        
        // 当前在加载的资源路径
        private string[] _resPaths;

        // 当前正在加载的资源索引
        private int _curLoadTotalNum;
        /// <summary>
        /// Number of completions so far; BeginLoad resets it.
        /// </summary>
        private int _curLoadNum;

        // 多资源加载全部完成后的回调函数
        private ResManager.SimMultiLoadFinished _simMultiLoadFinished;

        // 单个资源加载完成回调
        private ResManager.SimLoadWithParamFinished _simSingleLoadFinished;

        // 当前正在加载的资源
        private BasicResLoad[] _curLoads;
        private Object[] _assets;

        public ResMultiLoadCon(string[] resPaths, 
                               ResManager.SimMultiLoadFinished simOnMultiLoaded, ResManager.SimLoadWithParamFinished simOnSingleLoaded = null)
        {
            XLogger.Assert(resPaths != null && resPaths.Length > 0);
            _resPaths = resPaths;
            _curLoadTotalNum = resPaths.Length;

            _simMultiLoadFinished = simOnMultiLoaded;
            _simSingleLoadFinished = simOnSingleLoaded;

            _curLoads = new BasicResLoad[_curLoadTotalNum];
            _assets = new Object[_resPaths.Length];
            
        }

        // 开始资源加载
        public void BeginLoad()
        {
            _curLoadNum = 0;
            for (int i = 0; i < _curLoadTotalNum; i++)
            {
                _curLoads[i] = ResLoadConfig.GetResLoad();
                // The index i is boxed as the param and read back in OnConLoad with
                // Convert.ToInt32.
                _curLoads[i].BeginLoad(_resPaths[i], OnConLoad, i);
            }
        }

        // 单个资源加载完成回调
        private void OnConLoad(Object asset, object param)
        {
            int curIdx = Convert.ToInt32(param);
            XLogger.Assert(curIdx >= 0 && curIdx < _curLoadTotalNum);

            _assets[curIdx] = asset;
            if (_simSingleLoadFinished != null)
            {
                // The per-resource callback receives the path as its param, not the index.
                _simSingleLoadFinished(asset, _resPaths[curIdx]);
            }

            _curLoadNum++;
            // Example: three paths finishing in the order 2, 0, 1 fill slots 2, 0 and 1, and the
            // all-done callback fires on the third completion with the full array. A failed load
            // leaves null in its slot.
            if (_curLoadNum == _curLoadTotalNum && _simMultiLoadFinished != null)
            {
                _simMultiLoadFinished(_assets);
            }
        }                       
    }
}
