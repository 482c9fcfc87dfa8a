using System.Collections.Generic;
using UnityEngine;

namespace Plugins.XG.Component
{
    /// <summary>
    /// The attach points of a player model by id: bindPoints[id] is the node found for the tag
    /// bpTagList[id]. Bind parents an effect or item to one of them.
    /// </summary>
    public class PlayerBindPoints : MonoBehaviour
    {
        // The tag of the point that is the model's own root, the parent of its body, found without
        // a search.
        public static string SpecialBindPointTag_BodyParent = "BodyParent";

        public List<string> bpTagList = new List<string>();
        public List<Transform> bindPoints = new List<Transform>();

        /// <summary>
        /// Fills both lists from ids and tags: each point is the first node below the model named as
        /// its tag; a tag no node has leaves its point empty.
        /// </summary>
        public void ForEditor_FindBindPoints(Dictionary<int, string> tags)
        {
            bpTagList.Clear();
            bindPoints.Clear();
            foreach (KeyValuePair<int, string> pair in tags)
            {
                Grow(pair.Key);
                bpTagList[pair.Key] = pair.Value;
                bindPoints[pair.Key] = pair.Value == SpecialBindPointTag_BodyParent ? transform : FindNode(transform, pair.Value);
            }
        }

        private void Grow(int id)
        {
            while (bpTagList.Count <= id) bpTagList.Add(null);
            while (bindPoints.Count <= id) bindPoints.Add(null);
        }

        private static Transform FindNode(Transform parent, string nodeName)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == nodeName) return child;
                Transform found = FindNode(child, nodeName);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Puts t on the bind point, keeping its local placement; without that point it stays where
        /// it is.
        /// </summary>
        public void Bind(int id, Transform t)
        {
            Transform point = GetBindPoint(id);
            if (point == null || t == null) return;
            t.SetParent(point, false);
        }

        public bool HasBindPoint(int id)
        {
            return GetBindPoint(id) != null;
        }

        public Transform GetBindPoint(int id)
        {
            return id >= 0 && id < bindPoints.Count ? bindPoints[id] : null;
        }
    }
}
