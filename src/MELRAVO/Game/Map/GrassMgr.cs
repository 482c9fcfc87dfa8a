/*
 * Singleton that owns every live grass by id. AddGrass packs the spawn arguments into a pooled
 * AddGrassParams and asks GrassObjectPool for an object. The pool calls back OnOneGrassLoaded,
 * which configures the object from the parameters and a Lua volume-to-height lookup, reparents it
 * under a persistent root and registers it. Removal returns objects to the pool, and a removal for
 * an unknown id is remembered so that the matching later add is dropped. Init must run first,
 * because it creates the root and installs the callback, and CollectGrassZones must run before
 * adding, or AddGrass refuses.
 */
using System;
using System.Collections.Generic;
using MELRAVO.Game.Role;
using UnityEngine;
using MELRAVO.Game.Utils;
using Zero.ZeroEngine.Base;

namespace MELRAVO.Game.Map
{
    public class GrassMgr
    {
        private static readonly GrassMgr _instance = new GrassMgr();

        public static readonly string GrassZonesRootName = "GrassZones";

        private GrassZone[] _grassZoneList;

        Dictionary<int, Grass> _grassDict = new Dictionary<int, Grass>();

        /// <summary>
        /// Ids removed before they were added; each entry cancels one later AddGrass of that id.
        /// </summary>
        List<int> _noExistentGrassIDList = new List<int>();

        public List<GameObject> dontDestroyGrass = new List<GameObject>();

        Transform _runtimeGrassRoot;

        Grass.GrassType _grassType = Grass.GrassType.Type1;

        /// <summary>
        /// Reusable parameter structs; each one taken in AddGrass is given back at the end of a
        /// completed OnOneGrassLoaded.
        /// </summary>
        InstQueuePool<AddGrassParams> _agpPool = new InstQueuePool<AddGrassParams>(0);

        public void Init()
        {
            _runtimeGrassRoot = new GameObject("Grasses").transform;
            // Parent of all live grasses; DontDestroyOnLoad keeps it across scene loads.
            GameObject.DontDestroyOnLoad(_runtimeGrassRoot.gameObject);

            GrassObjectPool.Instance.OnLoaded = OnOneGrassLoaded;
        }

        public static GrassMgr Instance
        {
            get
            {
                return _instance;
            }
        }

        public Dictionary<int, Grass> grassDict
        {
            get
            {
                return _grassDict;
            }
        }

        public void CollectGrassZones(GameObject mapGO)
        {
            GameObject grassRoot = mapGO.transform.Find(GrassMgr.GrassZonesRootName).gameObject;
            _grassZoneList = grassRoot.GetComponentsInChildren<GrassZone>();
            // Sorted by GrassZone.CompareTo, which orders zones by ascending id.
            Array.Sort<GrassZone>(_grassZoneList);
        }

        public void AddGrass(int id, Vector3 vec, float volumn, float scale, int isInvincible)
        {
            if (null == _grassZoneList || _grassZoneList.Length <= 0)
            {
                XLogger.Error("Can't find grass zones!");
                return;
            }
            // Example: RemoveGrass(7) with 7 unknown records 7, and the next AddGrass(7, ...)
            // removes the record and returns without spawning. A second AddGrass(7, ...) would
            // then spawn normally.
            if (_noExistentGrassIDList.Contains(id))
            {
                _noExistentGrassIDList.Remove(id);
                return;
            }

            AddGrassParams addGrassParams = _agpPool.TakeInst();

            addGrassParams.grassID = id;
            addGrassParams.pos = vec;
            addGrassParams.volumn = volumn;
            addGrassParams.scale = scale;
            addGrassParams.isInvincible = isInvincible;

            // The pool calls OnOneGrassLoaded from inside this call, so the grass is registered by
            // the time AddGrass returns, provided Init has installed the callback.
            GrassObjectPool.Instance.AddGrass(addGrassParams);
        }

        void OnOneGrassLoaded(GameObject grassGO, AddGrassParams addGrassParams)
        {
            int id = addGrassParams.grassID;
            // A duplicate id is logged and the object is left unregistered.
            if (_grassDict.ContainsKey(id))
            {
                XLogger.Error("已存在ID为{0}的Grass，取消添加操作", id);
                return;
            }

            Vector3 vec = addGrassParams.pos;
            float volumn = addGrassParams.volumn;
            float scale = addGrassParams.scale;
            bool isToInvincible = (0 != addGrassParams.isInvincible);

            Grass grass = grassGO.GetComponent<Grass>();
            grass.id = id;
            grass.volumn = volumn;

            // The Lua function returns height, then level. Both values are parsed through their
            // string form, so each must print as a number.
            object[] ret = LuaScriptMgr.Instance.CallLuaFunction("FormulaMgr.FindVolumnToHeightMapping", grass.volumn);
            float height = float.Parse(ret[0].ToString());
            int level = int.Parse(ret[1].ToString());

            grass.modelLayer.localPosition = new Vector3(0, height, 0);
            // Level 8 and above use the second atlas: for example, level 8 gives Type2 and level 7
            // gives Type1.
            if(level >= 8)
            {
                grass.SetType(Grass.GrassType.Type2);
            }
            else
            {
                grass.SetType(Grass.GrassType.Type1);
            }
            grass.SetAction(Grass.GrassActionType.Idle);

            //scale
            grass.SetScale(scale);

            grassGO.transform.position = vec;

            grassGO.transform.SetParent(_runtimeGrassRoot, false);

            //CCMotion
            CCMotion ccMotion = grassGO.GetComponent<CCMotion>();
            ccMotion.SetRangeObj(grass);

            //进入出生保护状态
            if (isToInvincible)
            {
                grass.SetProtect();
                // The model starts at zero scale, and TweenScale grows it back to the spawn scale
                // over 1 second. Meanwhile, SetProtect keeps the colliders off for 2 seconds.
                grass.modelLayer.gameObject.transform.localScale = Vector3.zero;
                TweenScale ts = grass.modelLayer.gameObject.GetComponent<TweenScale>();
                ts.SetTweenScaleStart(0.0f, scale, 1.0f);
            }

            grassGO.SetActive(true);

            //Add grass
            _grassDict.Add(id, grass);

            //还回参数对象
            _agpPool.GiveBackInst(addGrassParams);
        }

        GameObject Instantiate()
        {
            return null;
        }

        public void RemoveGrass(int grassID)
        {
            Grass grass = null;
            if (_grassDict.TryGetValue(grassID, out grass))
            {
                grass.gameObject.SetActive(false);
                GrassObjectPool.Instance.RemoveGrass(grass.gameObject);
                _grassDict.Remove(grassID);
                return;
            }
            // The id is unknown here, so it is remembered and an AddGrass that arrives later for
            // this id is skipped.
            _noExistentGrassIDList.Add(grassID);
        }

        public void ClearNoExistentGrassIDList()
        {
            _noExistentGrassIDList.Clear();
        }

        public Grass GetGrass(int grassID)
        {
            if (_grassDict.ContainsKey(grassID))
            {
                return _grassDict[grassID];
            }

            XLogger.Error("Can't find the grass zone of grass, id: {0}", grassID);
            return null;
        }

        public void ClearGrasses()
        {
            var enerator = _grassDict.GetEnumerator();
            while(enerator.MoveNext())
            {
                Grass grass = enerator.Current.Value;
                grass.gameObject.SetActive(false);
                GrassObjectPool.Instance.RemoveGrass(grass.gameObject);
            }

            _grassDict.Clear();
            // Pending-removal ids are dropped too, so later adds for those ids spawn normally.
            _noExistentGrassIDList.Clear();
        }

        public void RefreshGrass(int grassID, Vector3 vec, float scale)
        {
            Grass grass = GetGrass(grassID);
            
            if (grass != null)
            {
                Transform grassTrans = grass.gameObject.transform;
                grassTrans.localPosition = vec;
                // Position and scale are set on the root transform rather than through
                // Grass.SetScale, so the whole object is scaled. GetGrass has already logged if
                // the id is unknown.
                grassTrans.localScale = new Vector3(scale, scale, scale);
            }
            else
            {
                XLogger.Error("Can't find the grass zone of grass, id: {0}", grassID);
            }
        }

        public void SetGrassType(Grass.GrassType grassType)
        {
            if(grassType == _grassType)
            {
                return;
            }

            _grassType = grassType;

            var enerator = _grassDict.GetEnumerator();
            while(enerator.MoveNext())
            {
                Grass grass = enerator.Current.Value;
                // Changes every registered grass, but OnOneGrassLoaded still picks each new
                // grass's type from its level, not from this value.
                grass.SetType(grassType);
            }
        }

        public void CheckGrassesCanBeAte(int myMaxVolumn)
        {
            // _myMaxVolumn starts at 0, so a first call with 0 updates nothing; only a changed
            // limit rechecks the grasses.
            if(myMaxVolumn == _myMaxVolumn)
            {
                return;
            }

            _myMaxVolumn = myMaxVolumn;

            var enerator = _grassDict.GetEnumerator();
            while (enerator.MoveNext())
            {
                Grass grass = enerator.Current.Value;
                grass.CheckCanBeAte(myMaxVolumn);
            }
        }

        int _myMaxVolumn;

        public void ManualUpdate(float deltaTime)
        {
            var enerator = _grassDict.GetEnumerator();
            while (enerator.MoveNext())
            {
                Grass grass = enerator.Current.Value;
                // Forwards the caller's time step to each grass's CCMotion.
                grass.ManuallUpdate(deltaTime);
            }
        }
    }
}
