/*
 * Recursive helpers over a GameObject hierarchy. One sets a layer on a root and all of its
 * descendants. The other collects every object in the tree that has a component of type T, depth
 * first.
 */
using Pathfinding;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Extensions
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// 设置transform[包括其下级]的层次
        /// </summary>
        /// <param name="layer"></param>
        public static void SetLayerRecursively(this GameObject go, int layer)
        {
            // Children are handled before the object itself, including inactive ones, because
            // childCount counts all children.
            for (int i = 0; i < go.transform.childCount; i++)
            {
                SetLayerRecursively(go.transform.GetChild(i).gameObject, layer);
            }

            if (layer != go.layer)
            {
                go.layer = layer;
            }
        }

        /// <summary>
        /// 收集含有有特定Component的GameObject
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="root"></param>
        /// <param name="resultList"></param>
        public static void CollectGameObjectsHasComponent<T>(this GameObject root, List<GameObject> resultList)
            where T : Component
        {
            for (int i = 0; i < root.transform.childCount; i++)
            {
                CollectGameObjectsHasComponent<T>(root.transform.GetChild(i).gameObject, resultList);
            }

            // Because children are visited first, resultList holds descendants before their
            // ancestors, with the root last if it matches. Results are appended to whatever the
            // list already holds.
            var t = root.GetComponent<T>();
            if (null != t)
            {
                resultList.Add(root);
            }
        }
    }
}
