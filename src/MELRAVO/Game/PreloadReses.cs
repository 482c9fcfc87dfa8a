/*
 * Loads a fixed set of six element and UI prefabs once and hands them out by PreloadResType. The
 * constructor maps each resource path to its type. Preload starts one load per path and passes the
 * type as the load parameter. OnResLoaded stores each result under that type and counts arrivals.
 * The callback given to Preload fires once the count reaches the number of registered paths.
 */
using System.Collections.Generic;
using UnityEngine;
using Zero.ZeroEngine.Base;

namespace MELRAVO.Game
{
    public class PreloadReses
    {
        private static readonly PreloadReses _instance = new PreloadReses();

        private System.Action _loaded;
        private int _loadedCount;
        private Dictionary<string, PreloadResType> _preloadPathList = new Dictionary<string, PreloadResType>();
        private Dictionary<PreloadResType, Object> _resDict = new Dictionary<PreloadResType, Object>(); 

        private PreloadReses()
        {
            _preloadPathList.Add("MELRAVO/Element/Player/Player", PreloadResType.Player);
            _preloadPathList.Add("MELRAVO/Element/Bubble/Bubble", PreloadResType.Bubble);
            _preloadPathList.Add("MELRAVO/Element/Food/Food", PreloadResType.Food);
            _preloadPathList.Add("MELRAVO/Element/Grass/Grass", PreloadResType.Grass);

            _preloadPathList.Add("MELRAVO/UI/Module/JoyStick/JoyStick", PreloadResType.JoyStick);
            _preloadPathList.Add("MELRAVO/UI/Module/Name/NameBillBoard", PreloadResType.Name);
        }

        public static PreloadReses Instance
        {
            get { return _instance; }
        }

        public void Preload(System.Action callback)
        {
            _loaded = callback;
            _loadedCount = 0;

            foreach (KeyValuePair<string, PreloadResType> kvp in _preloadPathList) {
                ResManager.Instance.LoadRes(kvp.Key, OnResLoaded, kvp.Value);
            }
        }

        /// <summary>
        /// Returns null for a type that has not finished loading or was never registered.
        /// </summary>
        public Object GetRes(PreloadResType prt)
        {
            Object res = null;
            _resDict.TryGetValue(prt, out res);
            return res;
        }

        /// <summary>
        /// Creates a fresh copy on each call and leaves the stored original untouched.
        /// </summary>
        public T InstRes<T>(PreloadResType prt) where T : Object
        {
            return Object.Instantiate(GetRes(prt) as T);
        }

        /// <summary>
        /// Reads the type back from lr.param, which Preload set to the path's PreloadResType.
        /// </summary>
        private void OnResLoaded(LoadResult lr)
        {
            PreloadResType prt = (PreloadResType) lr.param;
            _resDict.Add(prt, lr.item.res);

            _loadedCount++;
            if (_loadedCount >= _preloadPathList.Count) {
                if (null != _loaded) {
                    _loaded();
                }
            }
        }
    }
}
