// 资源顺序加载

using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zero.ZeroEngine.Base
{
    /// <summary>
    /// Loads paths one after another with a single loader, starting each next load from inside the
    /// previous load's completion callback, and passes all results together at the end.
    /// </summary>
    public class ResMultiLoadSeq
    {
        // 等待加载列表
        private string[] _resPaths;

        // 当前正在加载的资源索引
        private int _curLoadIdx;

        // 多资源加载全部完成后的回调函数
        private ResManager.SimMultiLoadFinished _simMultiLoadFinished;

        // 单个资源加载完成回调
        private ResManager.SimLoadWithParamFinished _simSingleLoadFinished;

        // 当前正在加载的资源
        private BasicResLoad _curLoad;
        private Object[] _assets;

        public ResMultiLoadSeq(string[] resPaths,
                               ResManager.SimMultiLoadFinished simOnMultiLoaded, ResManager.SimLoadWithParamFinished simOnSingleLoaded = null)
        {
            XLogger.Assert(resPaths != null && resPaths.Length > 0);
            _resPaths = resPaths;
            _simMultiLoadFinished = simOnMultiLoaded;
            _simSingleLoadFinished = simOnSingleLoaded;
            // One loader is reused for every path; loads never overlap because each starts only
            // after the previous one completes.
            _curLoad = ResLoadConfig.GetResLoad();
            _assets = new Object[_resPaths.Length];
        }

        // 开始资源加载
        public void BeginLoad()
        {
            _curLoadIdx = 0;
            // Relies on the constructor's assert that there is at least one path, so index 0
            // exists.
            _curLoad.BeginLoad(_resPaths[_curLoadIdx], OnSeqLoad);
        }

        // 单个资源加载完成回调
        private void OnSeqLoad(Object asset)
        {
            _assets[_curLoadIdx] = asset;
            if (_simSingleLoadFinished != null)
            {
                _simSingleLoadFinished(asset, _resPaths[_curLoadIdx]);
            }
            
            // Example: with two paths, the first completion fills slot 0 and starts path 1. The
            // second fills slot 1, the index reaches 2, and the all-done callback receives the
            // array.
            _curLoadIdx++;
            if(_curLoadIdx < _resPaths.Length)
            {
                _curLoad.BeginLoad(_resPaths[_curLoadIdx], OnSeqLoad);
            }
            else if(_simMultiLoadFinished != null)
            {
                _simMultiLoadFinished(_assets);
            }
        }
    }
}
