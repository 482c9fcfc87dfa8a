/*
 * Caches loaded ResItem entries by resource path and destroys entries that are no longer
 * referenced. Callers add items with AddResItem and look them up with RequestResItem, which calls
 * RequestUse on a hit, or with OnlyGetResItem, which does not. Every CHECK_TIME seconds, Update
 * runs a bounded sweep that destroys at most CHECK_MAX_NUM items whose refCount is zero or below
 * and whose requestTime is older than CLEAR_TIME. The parameterless Clearup ignores time and
 * count, and ClearAll destroys everything regardless of references. Sweeps first collect entries
 * into the reused _delPairs list and remove them afterwards.
 */
using System.Collections.Generic;
using System;
using Zero.ZeroEngine.Base;
using UnityEngine;

namespace Zero.ZeroEngine.Base
{
    public class ResCachePool
    {
        private static float CHECK_TIME = 30f;//每30秒进行一次垃圾回收
        private static int CHECK_MAX_NUM = 10;//每次最大清除个数
        private static float CLEAR_TIME = 60;//60秒未使用的ResItem进行清除处理(释放资源，包括对象池中消息实现进行释放)

        /// <summary>
        /// Starts at 0, so the first sweep runs once curRealtime passes 30 seconds.
        /// </summary>
        private float _lastCheckTime = 0f;

        //缓存资源项
        //key=resPath
        private Dictionary<string, ResItem> _pools = new Dictionary<string, ResItem>();

        //回收
        private List<KeyValuePair<string, ResItem>> _delPairs = new List<KeyValuePair<string, ResItem>>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ResCachePool()
        {

        }

        /// <summary>
        /// 请求使用资源引用技术+1
        /// </summary>
        /// <param name="resPath"></param>
        /// <returns></returns>
        public ResItem RequestResItem(string resPath)
        {
            ResItem item = null;

            // A missing path returns null and RequestUse is not called.
            if(_pools.TryGetValue(resPath, out item))
            {
                item.RequestUse();
            }

            return item;
        }


        /// <summary>
        /// 只是从缓存中取出，而不获取不进行引用计算处理
        /// </summary>
        /// <param name="resPath"></param>
        /// <returns></returns>
        public ResItem OnlyGetResItem(string resPath)
        {
            ResItem item = null;
            _pools.TryGetValue(resPath, out item);
            return item;
        }
        
        /// <summary>
        /// 添加到缓冲
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="item"></param>
        public void AddResItem(string resPath, ResItem item)
        {
            // The first item stored for a path stays. A second item for the same path is only
            // logged; it is left out of the cache and is not destroyed here.
            if(!_pools.ContainsKey(resPath))
            {
                _pools.Add(resPath, item);
            }
            else
            {
                XLogger.Error("AddResItem({0}, {1}) already exsit, not cache", resPath, item);
            }
        }

        public void Update()
        {
            float now = TimeHelper.curRealtime;
            // Example: a sweep at 100 sets the mark to 100, so the next sweep runs at the first
            // Update after 130.
            if(now > _lastCheckTime + CHECK_TIME)
            {
                Clearup(CHECK_MAX_NUM, CLEAR_TIME);
                _lastCheckTime = now;
            }
        }

        /// <summary>
        /// 强制清理所有资源(释放资源，包括对象池中消息实现进行释放)
        /// </summary>
        public void Clearup()
        {
            _delPairs.Clear();

            Dictionary<string, ResItem>.Enumerator iter = _pools.GetEnumerator();

            ResItem item;

            while(iter.MoveNext())
            {
                KeyValuePair<string,ResItem> kv = iter.Current;

                item = kv.Value;

                if(item.refCount <= 0)
                {
                    _delPairs.Add(iter.Current);
                }
            }

            // Entries are only collected during enumeration, because removing from the dictionary
            // inside the loop would make MoveNext throw.
            int size = _delPairs.Count;

            for(int i=0; i<size; i++)
            {
                _pools.Remove(_delPairs[i].Key);
                _delPairs[i].Value.Destroy();
            }

            _delPairs.Clear();
        }

        /// <summary>
        /// 清理指定数量或者指定时间内未使用的资源(释放资源，包括对象池中消息实现进行释放)
        /// </summary>
        /// <param name="clearNum"></param>
        /// <param name="clearTime"></param>
        public void Clearup(int clearNum, float clearTime)
        {
            _delPairs.Clear();

            Dictionary<string, ResItem>.Enumerator iter = _pools.GetEnumerator();

            ResItem item;

            while (iter.MoveNext())
            {
                // Stops scanning once clearNum entries are found. With the default of 10, a sweep
                // destroys at most ten items and the rest wait for a later sweep.
                if(_delPairs.Count >= clearNum)
                {
                    break;
                }

                KeyValuePair<string, ResItem> kv = iter.Current;

                item = kv.Value;

                // Example: with clearTime 60, an unreferenced item last requested at 200 becomes
                // eligible only after curRealtime passes 260.
                if (item.refCount <=	0 && TimeHelper.curRealtime > item.requestTime + clearTime)
                {
                    _delPairs.Add(iter.Current);
                }
            }

            int size = _delPairs.Count;

            for (int i = 0; i < size; i++)
            {
                _pools.Remove(_delPairs[i].Key);
                _delPairs[i].Value.Destroy();
            }

            _delPairs.Clear();
        }

        /// <summary>
        /// 清理所有资源(释放资源，包括对象池中消息实现进行释放)
        /// </summary>
        public void ClearAll()
        {
            Dictionary<string, ResItem>.Enumerator iter = _pools.GetEnumerator();

            while (iter.MoveNext())
            {
				KeyValuePair<string,ResItem> kv = iter.Current;
                // Every item is destroyed, even one with a positive refCount, and the cache is
                // emptied afterwards.
                kv.Value.Destroy();
            }

            _pools.Clear();
        }

        public string LogPoolState()
        {
            string log = "";

            try
            {
                foreach (KeyValuePair<string, ResItem> kv in _pools)
                {
                    string resName = "";
                    // Uses basicRes for the name and falls back to res. When both are null the
                    // line starts with an empty name.
                    UnityEngine.Object res = kv.Value.basicRes;
                    if (res != null)
                    {
                        resName = res.name;
                    }
                    else
                    {
                        res = kv.Value.res;
                        if (res != null)
                        {
                            resName = res.name;
                        }
                    }

                    // Each line holds the name, then refCount padded to three digits, then
                    // requestTime; for example, a count of 2 shows as 002.
                    log += string.Format("\n{0}\t({1:000}/{2})", resName, kv.Value.refCount, kv.Value.requestTime);
                }
            }
            catch (Exception e)
            {
                // If the loop fails partway, the error is logged and the partial text built so far
                // is still logged and returned.
                XLogger.Error("LogPoolState Error ({0})", e.Message);
            }
            
            XLogger.Info(log);
            return log;
        }
    }
}
