// Stand-in for UnityEngine.LayerMask (engine not available): real math for the members the game code calls.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // The project's layer table (Unity keeps it in the project settings, which are not here):
        // the engine's built-in layers 0-5, then the names the game code asks for (LayerType) in
        // the user slots from 8 on, in the order LayerType declares them.
        private static readonly string[] s_Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "MainRole", "Render", "BlockWall", "Ground1", "Ground2", "UIEffect", "LowUI", "MiddleUI",
            "TopUI", "UIModel", "T4M", "SliceScene", "Player", "Bubble", "Grass", "Food",
            "", "", "", "", "", "", "", "",
        };

        private int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        // Index 0..31 of the named layer, or -1 for an unknown name.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(s_Names, layerName);
        }

        // Name of layer 0..31, or "" for an unnamed or out-of-range layer.
        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < s_Names.Length ? s_Names[layer] : "";
        }
    }
}
