/*
 * Loads a JSON config from an asset bundle, fills two lists of atlas paths from it without
 * duplicates, then runs a caller's callback. GenGlobalResConfig stores the callback and requests
 * the bundle. OnGlobalResConfigLoaded parses the bundle, unloads it, appends any new paths and
 * invokes the stored callback. The lists are never cleared here, so repeated calls only add paths
 * not yet present.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Zero.ZeroEngine.Base;

public class GlobalResMgr
{
    private static readonly string _globalResPath = "MELRAVO/Xml/GlobalResConfig";

    private static GlobalResMgr _instance = null;

    private Action _callback = null;

    public List<string> UIPreloadAtlasPathList = new List<string>();
    public List<string> ElementAtlasPathList = new List<string>();

    public static GlobalResMgr Instance
    {
        get
        {
            if (null == _instance) {
                _instance = new GlobalResMgr();
            }
            return _instance;
        }
    }

    public void GenGlobalResConfig(Action callback)
    {
        this._callback = callback;
        ResManager.Instance.SimLoadAB(_globalResPath, OnGlobalResConfigLoaded);
    }

    private void OnGlobalResConfigLoaded(UnityEngine.Object asset = null, AssetBundle ab = null)
    {
        // If the bundle is null, configJD stays an empty config: the lists stay as they are and
        // the callback still runs.
        JsonData configJD = JsonMapper.ToObject("{\"UIPreloadAtlasPathDict\": [{}], \"ElementAtlasPathDict\": [{}]}");
        if (null != ab) {
            // The string form of the bundle's main asset is parsed before Unload(true), because
            // that call frees the bundle together with the assets loaded from it.
            configJD = (JsonMapper.ToObject(ab.GetMainAsset().ToString()));
            ab.Unload(true);
        }
        // 生成预加载图集列表
        JsonData preloadAtlasPathDictValueJD = configJD["UIPreloadAtlasPathDict"][0];
        // Only element 0 of the array is read, and only the values of its keys are used. A value
        // already in the list is skipped, so {"a": "X", "b": "X"} adds X once.
        foreach (string key in preloadAtlasPathDictValueJD.Keys) {
            if (!UIPreloadAtlasPathList.Contains(preloadAtlasPathDictValueJD[key].ToString())) {
                UIPreloadAtlasPathList.Add(preloadAtlasPathDictValueJD[key].ToString());
            }
        }
        // 生成元素图集列表
        JsonData elementAtlasPathDictValueJD = configJD["ElementAtlasPathDict"][0];
        foreach (string key in elementAtlasPathDictValueJD.Keys) {
            if (!ElementAtlasPathList.Contains(elementAtlasPathDictValueJD[key].ToString())) {
                ElementAtlasPathList.Add(elementAtlasPathDictValueJD[key].ToString());
            }
        }
        if (null != _callback) {
            _callback();
        }
    }
}
