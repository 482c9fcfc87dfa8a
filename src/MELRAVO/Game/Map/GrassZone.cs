/*
 * Marks one grass area with an id and a grass limit, and can hold grasses by id, returning them to
 * GrassObjectPool when they are removed. Zones sort by ascending id, which GrassMgr relies on when
 * it collects them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zero.ZeroEngine.Base;

namespace MELRAVO.Game.Map
{
    [RequireComponent(typeof(BoxCollider))]
    public class GrassZone : MonoBehaviour, IComparable
    {
        public int id = 1;

        public uint grassMax = 100;

        Dictionary<int, Grass> _grassDict = new Dictionary<int, Grass>();

        void Awake()
        {
            BoxCollider bc = gameObject.GetComponent<BoxCollider>();
            bc.enabled = false;
        }

        public void AddGrass(Grass grass)
        {
            _grassDict.Add(grass.id, grass);
        }

        public void RemoveGrass(int grassID)
        {
            if (!_grassDict.ContainsKey(grassID))
            {
                XLogger.Error("Can't find grass, id: {0}", grassID);
                return;
            }

            Grass grass = _grassDict[grassID];
            // The object is deactivated before release, because GrassObjectPool.RemoveGrass only
            // moves it and stacks it.
            grass.gameObject.SetActive(false);
            GrassObjectPool.Instance.RemoveGrass(grass.gameObject);
            _grassDict.Remove(grassID);
        }

        public void ClearGrasses()
        {
            foreach (var pair in _grassDict)
            {
                pair.Value.gameObject.SetActive(false);
                GrassObjectPool.Instance.RemoveGrass(pair.Value.gameObject);
            }

            _grassDict.Clear();
        }

        #region Implementation of IComparable

        public int CompareTo(object obj)
        {
            GrassZone grassZone = obj as GrassZone;
            // The sign follows the id difference; for example, zone 3 against zone 5 gives -2, so
            // zone 3 sorts first. A non-GrassZone argument throws on the null cast result.
            return id - grassZone.id; ;
        }

        #endregion
    }
}
