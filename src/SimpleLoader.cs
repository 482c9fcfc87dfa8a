using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads one file whole with a WWW, outside the resource manager: from the update server, or from
/// the game's own resources (the hot-updated copy, else the shipped one).
/// </summary>
public class SimpleLoader
{
    /// <summary>
    /// obj is the bundle's main asset for an .assetbundle, else the file's text as a TextAsset; www
    /// gives the raw bytes.
    /// </summary>
    public delegate void OnLoaded(Object obj, WWW www);

    public delegate void OnLoadFailed(string msg);

    private static readonly SimpleLoader _instance = new SimpleLoader();

    public static SimpleLoader instance
    {
        get { return _instance; }
    }

    private SimpleLoader()
    {
    }

    /// <summary>
    /// With isFromServer the url is taken relative to the update server (Global.urlList.updateUrl),
    /// otherwise relative to the resource root (PathHelper). A bundle is unloaded after onLoaded,
    /// keeping the objects taken from it.
    /// </summary>
    public IEnumerator Load(string url, OnLoaded onLoaded, OnLoadFailed onLoadFailed, Action<float> onProgress, bool isFromServer)
    {
        string realUrl = isFromServer ? Global.urlList.updateUrl + "/" + url : PathHelper.GetWWWResPath(url);
        using (WWW www = new WWW(realUrl))
        {
            while (!www.isDone)
            {
                if (onProgress != null)
                {
                    onProgress(www.progress);
                }
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                if (onLoadFailed != null)
                {
                    onLoadFailed(string.Format("{0}: {1}", realUrl, www.error));
                }
                yield break;
            }

            bool isBundle = url.EndsWith(Global.ABFilePostfix);
            AssetBundle ab = isBundle ? www.assetBundle : null;
            if (isBundle && ab == null)
            {
                if (onLoadFailed != null)
                {
                    onLoadFailed(string.Format("{0}: not an asset bundle", realUrl));
                }
                yield break;
            }
            Object obj = isBundle ? ab.GetMainAsset() : new TextAsset(www.text);
            if (onLoaded != null)
            {
                onLoaded(obj, www);
            }
            if (ab != null)
            {
                ab.Unload(false);
            }
        }
    }
}
