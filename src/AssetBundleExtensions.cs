using UnityEngine;

/// <summary>
/// Unity 5 dropped AssetBundle.mainAsset; the main asset is the bundle's first asset.
/// </summary>
public static class AssetBundleExtensions
{
    public static Object GetMainAsset(this AssetBundle bundle)
    {
        string[] names = bundle.GetAllAssetNames();
        return names.Length > 0 ? bundle.LoadAsset(names[0]) : null;
    }
}
