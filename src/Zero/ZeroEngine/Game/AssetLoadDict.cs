/*
 * Loads one asset bundle whose main asset is a GameObject carrying an AssetList, and indexes each
 * listed object by name for later lookup. Load first destroys anything loaded before, then starts
 * SimLoadAB. OnAssetListLoaded fills the dictionary, keeps the bundle, passes the result and the
 * caller's param to the stored handler, and then clears the pending request. GetAsset reads
 * entries, DestroyAsset and Destroy unload them, and Destroy also unloads the bundle.
 */
using System.Collections.Generic;
using UnityEngine;
using Zero.ZeroEngine.Base;
using Plugins.Components;
using Zero.Game;

namespace Zero.ZeroEngine.Game
{
    public class AssetLoadDict
    {
        public delegate void LoadHandle(bool result, object param);

        private LoadHandle _onLoadHandle = null;

        private string _assetListFilePath = "";

        private Dictionary<string, Object> _assetDict = new Dictionary<string, Object>();
        public Dictionary<string, Object> assetDict
        {
            get { return _assetDict; }
        }

        private bool _needDependKeep = false;

        private AssetBundle _ab = null;
        private object _param = null;

        public void Load(string assetListFilePath, LoadHandle onLoadHandle, bool needDependKeep = false, object param = null)
        {
            // Destroying first means an instance holds at most one loaded list at a time.
            Destroy();
            _assetListFilePath = assetListFilePath;
            _onLoadHandle = onLoadHandle;
            _needDependKeep = needDependKeep;
            _param = param;

            ResManager.Instance.SimLoadAB(assetListFilePath, OnAssetListLoaded);
        }

        public Object GetAsset(string key)
        {
            Object t = null;
            _assetDict.TryGetValue(key, out t);
            return t;
        }

        /// <summary>
        /// Returns null both for a missing key and for an asset that is not of type T.
        /// </summary>
        public T GetAsset<T>(string key) where T : class
        {
            T t = null;

            Object obj = null;
            if (_assetDict.TryGetValue(key, out obj))
            {
                t = obj as T;
            }

            return t;
        }

        public void DestroyAsset(string key)
        {
            Object obj = null;
            if (_assetDict.TryGetValue(key, out obj))
            {
                Resources.UnloadAsset(obj);
            }
            // Removing an absent key does nothing, so names that were never loaded can be passed.
            _assetDict.Remove(key);
        }

        public void Destroy()
        {
            foreach (KeyValuePair<string, Object> kv in _assetDict)
            {
                Resources.UnloadAsset(kv.Value);
            }
            _assetDict.Clear();


            if (_ab != null)
            {
                // Unload(true) also frees objects already loaded from the bundle, so assets handed
                // out earlier can no longer be used.
                _ab.Unload(true);
                _ab = null;
                _needDependKeep = false;
            }
        }

        /// <summary>
        /// Builds the same name index as OnAssetListLoaded, but keeps no bundle and does not clear
        /// _param.
        /// </summary>
        private void OnResListLoaded(Object asset)
        {
            bool ret = false;
            if (asset != null)
            {
                ret = true;
                GameObject go = asset as GameObject;
                AssetList assetList = go.GetComponent<AssetList>();
                Object[] objs = assetList.list;

                for (int i = 0; i < objs.Length; ++i)
                {
                    Object obj = objs[i];
                    if (obj != null)
                    {
                        _assetDict[obj.name] = obj;
                    }
                    else
                    {
                        XLogger.Error("{0} AssetList idx:{1} is null!", _assetListFilePath, i);
                    }
                }
            }
            if (_onLoadHandle != null)
            {
                _onLoadHandle(ret, _param);
            }

            _assetListFilePath = "";
            _onLoadHandle = null;
        }

        private void OnAssetListLoaded(Object asset, AssetBundle ab)
        {
            bool ret = false;

            // The bundle is stored even when the asset is null, so Destroy can still unload it.
            _ab = ab;

            if (asset != null)
            {
                ret = true;
                GameObject go = asset as GameObject;
                AssetList assetList = go.GetComponent<AssetList>();
                Object[] objs = assetList.list;

                for (int i = 0; i < objs.Length; ++i)
                {
                    Object obj = objs[i];
                    if (obj != null)
                    {
                        // Keys are object names, so when two listed objects share a name the later
                        // one wins; null slots are logged and skipped.
                        _assetDict[obj.name] = obj;
                    }
                    else
                    {
                        XLogger.Error("{0} AssetList idx:{1} is null!", _assetListFilePath, i);
                    }
                }
            }
            // The handler receives false when the bundle returned no asset.
            if (_onLoadHandle != null)
            {
                _onLoadHandle(ret, _param);
            }

            // The request is cleared after the handler runs, so each handler is called at most
            // once per Load.
            _assetListFilePath = "";
            _onLoadHandle = null;
            _param = null;
        }
    }
}
