using UnityEngine;

namespace Plugins.Components
{
    /// <summary>
    /// The assets a list bundle carries (the Lua bundle's scripts as TextAssets), held by its main
    /// prefab; AssetLoadDict indexes them by name.
    /// </summary>
    public class AssetList : MonoBehaviour
    {
        public Object[] list;
    }
}
