using System.Collections.Generic;
using UnityEngine;

namespace Plugins.XG.Component
{
    /// <summary>
    /// Nodes that only a good enough quality shows: nodes[i] needs quality level levels[i], and
    /// SetNodesDisabled turns off every node that needs more than the level given.
    /// </summary>
    public class QualityOptionalNodes : MonoBehaviour
    {
        public List<int> levels = new List<int>();
        public List<Transform> nodes = new List<Transform>();

        /// <summary>
        /// Fills both lists from levels and node names: each named node below this object, with the
        /// level it needs; a name no node has is left out.
        /// </summary>
        public void ForEditor_FindNodes(Dictionary<int, string> levelNodes)
        {
            levels.Clear();
            nodes.Clear();
            foreach (KeyValuePair<int, string> pair in levelNodes)
            {
                Transform node = transform.Find(pair.Value);
                if (node == null) continue;
                levels.Add(pair.Key);
                nodes.Add(node);
            }
        }

        public void SetNodesDisabled(int level)
        {
            for (int i = 0; i < nodes.Count && i < levels.Count; i++)
            {
                if (nodes[i] != null)
                    nodes[i].gameObject.SetActive(levels[i] <= level);
            }
        }
    }
}
