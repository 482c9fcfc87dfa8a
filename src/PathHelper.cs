using UnityEngine;

/// <summary>
/// Where the game reads a resource from: the copy that a hot update wrote under FileUtils.resRoot
/// when there is one, else the copy shipped with the game in StreamingAssets.
/// </summary>
public class PathHelper
{
    /// <summary>
    /// The WWW URL of a resource given by its path relative to the resource root, e.g.
    /// "Zero/Lua/lua.assetbundle".
    /// </summary>
    public static string GetWWWResPath(string relativePath)
    {
        string updatedPath = string.Format("{0}/{1}", FileUtils.resRoot, relativePath);
        if (FileUtils.IsFileExists(updatedPath))
        {
            return "file://" + updatedPath;
        }
        return string.Format("file://{0}/{1}", Application.streamingAssetsPath, relativePath);
    }
}
