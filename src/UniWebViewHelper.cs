/*
 * Supplies fixed platform values: a prefix that maps a path to an Android asset URL, the screen
 * size read from Unity, and a scale that is always 1.
 */
using UnityEngine;
/// <summary>
/// UniWebView用于处理不同平台URL和路径问题的实用工具类。
/// </summary>
public class UniWebViewHelper
{
#pragma warning disable 1591
    public static string streamingAssetURLForPath(string path)
    {
        return "file:///android_asset/" + path;
    }

    public static int screenHeight
    {
        get { return Screen.height; }
    }

    public static int screenWidth
    {
        get { return Screen.width; }
    }

    public static int screenScale
    {
        get { return 1; }
    }
#pragma warning restore 1591
}
