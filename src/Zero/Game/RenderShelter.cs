/*
 * Keeps every live render object in one place; renders are created through AddRender and looked up
 * by type and uid. The singleton owns a RenderList that stores renders in one dictionary per
 * RenderType keyed by uid, plus a separate list of dummy renders. Each frame, static Update
 * updates the renders of RenderType values 0 to 3 and then the dummies, and LaterUpdate applies
 * removals queued during the frame. The public removal methods here remove and dispose at once
 * instead. The Clear methods dispose only renders whose _canClear is set.
 */
using Zero.Game;
using Zero.Game.Role;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zero.ZeroEngine.Base;

namespace Zero.Game
{
    public class RenderShelter
    {
        
        private static RenderShelter _instance;



        RenderList _renderList;


        /// <summary>
        /// An empty GameObject at the origin with unit scale, exposed through Final and created
        /// once together with the singleton.
        /// </summary>
        GameObject _final;

        /// <summary>
        /// Private, so Instance is the only way in; creating the singleton also creates the
        /// _Shelter_ object in the active scene.
        /// </summary>
        RenderShelter()
        {
            _instance = this;
            _renderList = new RenderList();

            _final = new GameObject("_Shelter_");
            _final.transform.position = Vector3.zero;
            _final.transform.localScale = Vector3.one;
        }

        
        public static RenderShelter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RenderShelter();
                }
                return _instance;
            }
        }

        /// <summary>
        /// A static entry point for the frame loop; it creates the singleton if none exists yet.
        /// </summary>
        public static void Update(float deltatime)
        {
            Instance._renderList.Update(deltatime);
        }

        /// <summary>
        /// Must run after Update each frame: queued removals are applied here, outside the
        /// dictionary loops of Update.
        /// </summary>
        public static void LaterUpdate()
        {
            Instance._renderList.LaterUpdate();
        }
        

        public GameObject Final
        {
            get { return _final; }
        }

        /// <summary>
        /// Init clears through ClearAll, so renders whose _canClear is false survive it, and so do
        /// all dummies.
        /// </summary>
        public void Init()
        {
            ClearAll();
        }

        /// <summary>
        /// Creates the render for the given type, records the type as an int in mgr, starts its
        /// load and registers it under its own RenderType and UID. A uid already registered under
        /// that type makes Dictionary.Add throw. DummyRender goes through CreateDummy and returns
        /// before mgr is set or the dictionaries are touched.
        /// </summary>
        public BaseRender AddRender(RenderType renderType, ulong uid, RenderData renderData = null)
        {
            BaseRender br = null;
            switch (renderType)
            {
                case RenderType.RoleRender:
                    br = new RoleRender(uid);
                    break;
                case RenderType.ModelRender:
                    br = new ModelRender(uid);
                    break;
                case RenderType.TriggerRender:
                    br = new TriggerRender(uid);
					break;
                case RenderType.DummyRender:
                    br = CreateDummy(renderData);
                    return br;
            }
            br.mgr = (int)renderType;                
            br.StartLoad(renderData, false);
            _renderList.AddRender(br);
            return br;
        }

        /// <summary>
        /// Dummies are RoleRender objects built with uid 0 and kept in the dummy list, not the
        /// per-type dictionaries, so uid lookups and counts never find them.
        /// </summary>
        public BaseRender CreateDummy(RenderData renderData=null)
        {
            BaseRender br = null;
            br = new RoleRender(0);                    
            br.StartLoad(renderData, false);
            _renderList.AddDummy(br);
            return br;
        }

        /// <summary>
        /// Searches RenderType values 0 to 3 for the uid and restarts that render's load with the
        /// new data. Returns null for null data; an unknown uid also returns null, and nothing is
        /// loaded.
        /// </summary>
        public BaseRender LoadRender(ulong uid,RenderData renderdata)
        {
            if (renderdata != null)
            {
                BaseRender br = null;
                if (_renderList.GetRender(uid, out br))
                {
                    br.StartLoad(renderdata, false);
                }
                return br;
            }
            return null;
        }

        public void LoadRender(BaseRender baserender,RenderData renderdata)
        {
            if (renderdata != null && baserender != null)
            {
                baserender.StartLoad(renderdata, false);
            }
        }

        /// <summary>
        /// Returns the render found, or null with nothing reloaded when no type from 0 to 3 holds
        /// the uid.
        /// </summary>
        public BaseRender Reload(ulong uid,int reloadtime=0)
        {
            BaseRender br = null;
            if (_renderList.GetRender(uid, out br))
            {
                br.ReLoad(reloadtime);
            }
            return br;
        }

        public void Reload(BaseRender baserender,int reloadtime =0)
        {
            if (baserender != null)
            {
                baserender.ReLoad(reloadtime);
            }
        }

        public void LoadError(BaseRender baserender)
        {
            baserender.LogicStay(false);
        }

        /// <summary>
        /// AllRender searches the uid across all types. Removal and Dispose happen at once, so this
        /// must not be called from inside a render's Update: the change would hit the dictionary
        /// Update is enumerating and throw.
        /// </summary>
        public bool RemoveRender(RenderType rendertype, ulong uid)
        {
            // An unknown uid yields null from GetRender, and RemoveRenderAtOnce then returns
            // false.
            return _renderList.RemoveRenderAtOnce(_renderList.GetRender(rendertype, uid));
        }

        public bool RemoveRender(BaseRender baserender)
        {
            return _renderList.RemoveRenderAtOnce(baserender);
        }

        public bool ClearRenderType(RenderType rendertype)
        {
            return _renderList.ClearRenderType(rendertype);
        }

        public bool ClearAll()
        {
            return _renderList.ClearAll();
        }

        /// <summary>
        /// Counts one type's dictionary only; dummies are never included.
        /// </summary>
        public int GetCount(RenderType renderType)
        {
            return _renderList.GetCount(renderType);
        }
        public int GetCount()
        {
            return _renderList.GetCount();
        }

        public BaseRender GetRender(ulong uid)
        {
            return _renderList.GetRender(uid);
        }        

        /// <summary>
        /// The storage and frame loop behind RenderShelter.
        /// </summary>
        class RenderList
        {
            /// <summary>
            /// One uid-keyed dictionary per RenderType, created on the first AddRender of that
            /// type.
            /// </summary>
            Dictionary<RenderType, Dictionary<ulong,BaseRender>> _renderList;

            List<BaseRender> _dummyList;
            
            /// <summary>
            /// A scratch list that ClearRenderType uses to hold the renders that survive clearing;
            /// it is empty between calls.
            /// </summary>
            List<BaseRender> _locallist;
            /// <summary>
            /// Removals queued by the RemoveRender overloads, applied and emptied in LaterUpdate.
            /// </summary>
            List<RemoveItem> _removeList;
            /// <summary>
            /// Dummies queued by RemoveDummy; LateUpdateDummy drops them from _dummyList without
            /// disposing them.
            /// </summary>
            List<BaseRender> _dummyRemove;
            public RenderList()
            {
                _renderList = new Dictionary<RenderType, Dictionary<ulong,BaseRender>>();
                _renderList.Clear();
                _locallist = new List<BaseRender>();
                _locallist.Clear();
                _removeList = new List<RemoveItem>();
                _removeList.Clear();
                _dummyList = new List<BaseRender>();
                _dummyList.Clear();
                _dummyRemove = new List<BaseRender>();
                _dummyRemove.Clear();
            }

            public void Update(float deltatime)
            {
                // Loops i from 0 to 3 cast to RenderType, so a type whose value is outside that
                // range is not updated here.
                int sum = 4;
                for (int i = 0; i < sum; i++)
                {
                    Update((RenderType)i, deltatime);
                }
                UpdateDummy(deltatime);
            }

            private void Update(RenderType rendertype, float deltatime)
            {
                // AllRender is used as a selector for lookups and clears, so it is skipped here.
                if(rendertype != RenderType.AllRender)
                {
                    Dictionary<ulong, BaseRender> list = null;
                    if (_renderList.TryGetValue(rendertype, out list))
                    {
                        foreach (BaseRender br in list.Values)
                        {
                            br.Update(deltatime);
                        }
                    }
                }
            }

            public void LaterUpdate()
            {
                // Each queued item is unregistered and disposed, and the list is emptied after the
                // loop, not during it.
                for (int i = 0; i < _removeList.Count; i++)
                {
                    _RemoveRender(_removeList[i]);
                }
                _removeList.Clear();
                LateUpdateDummy();

            }

            public void AddRender(BaseRender baserender)
            {
                // Registered under the render's own RenderType and UID; the type's dictionary is
                // created on first use.
                RenderType RT = baserender.RenderType;
                Dictionary<ulong,BaseRender> list = null;
                if (_renderList.TryGetValue(RT, out list))
                {
                    list.Add(baserender.UID,baserender);
                }
                else
                {
                    list = new Dictionary<ulong, BaseRender>();
                    _renderList.Add(RT, list);
                    list.Add(baserender.UID, baserender);
                }
            }

            public void AddDummy(BaseRender baserender)
            {
                _dummyList.Add(baserender);
            }

            public bool RemoveDummy(BaseRender baserender)
            {
                // Queued only if present; the actual removal waits for LateUpdateDummy so that
                // UpdateDummy's loop is not disturbed.
                if (_dummyList.Contains(baserender))
                {
                    _dummyRemove.Add(baserender);
                    return true;
                }
                return false;
            }

            public void UpdateDummy(float deltaTime)
            {
                for (int i = 0; i < _dummyList.Count; i++)
                {
                    _dummyList[i].Update(deltaTime);
                }
            }
            public void LateUpdateDummy()
            {
                for (int i = 0; i < _dummyRemove.Count; i++)
                {
                    _dummyList.Remove( _dummyRemove[i]);
                }
                _dummyRemove.Clear();
            }

            private bool _RemoveRender(RemoveItem ri)
            {
                
                // A UID of 0 is taken as a dummy, since CreateDummy constructs dummies with uid 0;
                // any other item is removed from its type's dictionary.
                if (ri.UID == 0)
                {
                    _dummyList.Remove(ri.baseRender);
                }
                else
                {
                    _renderList[ri.renderType].Remove(ri.UID);
                }
                // Dispose runs whether or not the render was still registered, and the result is
                // always true.
                ri.baseRender.Dispose();
                return true;
            }
            public bool RemoveRenderAtOnce(BaseRender baserender)
            {                
                if (baserender != null)
                {
                    RemoveItem ri = new RemoveItem(baserender, baserender.RenderType, baserender.UID);
                    return _RemoveRender(ri);
                }
                return false;
            }

            /// <summary>
            /// Queues the removal for LaterUpdate instead of changing collections at once. A render
            /// of DummyRender type is refused, and one whose type has no dictionary is treated as a
            /// dummy and queued through RemoveDummy. A known type with an unknown UID returns
            /// false.
            /// </summary>
            public bool RemoveRender(BaseRender baserender)
            {
                if (baserender != null)
                {
                    RenderType rt = baserender.RenderType;
                    if (rt == RenderType.DummyRender) return false;
                    Dictionary<ulong, BaseRender> dic = null;
                    if (_renderList.TryGetValue(rt, out dic))
                    {
                        BaseRender br = null;
                        if (dic.TryGetValue(baserender.UID, out br))
                        {
                            _removeList.Add(new RemoveItem(baserender, rt, baserender.UID));
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        return RemoveDummy(baserender);
                    }
                }
                return false;
            }

            public bool RemoveRender(RenderType rendertype,ulong uid)
            {
                if (rendertype == RenderType.AllRender)
                {
                    return RemoveRender(uid);
                }
                BaseRender br = null;
                if (GetRender(rendertype, uid, out br))
                {
                    return RemoveRender(br);
                }
                return false;
            }

            public bool RemoveRender(ulong uid)
            {
                BaseRender br = null;
                if (GetRender(uid, out br))
                {
                    return RemoveRender(br);
                }
                return false;
            }

            /// <summary>
            /// Returns false with a null render when the type has never had a render registered.
            /// </summary>
            public bool GetRender(RenderType rendertype, ulong uid,out BaseRender br)
            {
                Dictionary<ulong, BaseRender> dic = null;
                if (_renderList.TryGetValue(rendertype, out dic))
                {
                    return dic.TryGetValue(uid, out br);
                }
                br = null;
                return false;
            }

            public BaseRender GetRender(RenderType rendertype, ulong uid)
            {
                if (rendertype == RenderType.AllRender)
                {
                    return GetRender(uid);
                }
                BaseRender br = null;
                GetRender(rendertype, uid, out br);
                return br;
            }

            /// <summary>
            /// Tries types 0 to 3 in order and stops at the first hit. For example, a uid
            /// registered under type 2 misses at 0 and 1 and returns true at 2. If two types share
            /// a uid, the lower type wins.
            /// </summary>
            public bool GetRender(ulong uid, out BaseRender br)
            {
                bool d = false;
                int sum = 4;
                br = null;
                for (int i = 0; i < sum; i++)
                {
                    d = d || GetRender((RenderType)i, uid, out br);
                    if (d)
                    {
                        return true;
                    }
                }
                return false;
            }

            public BaseRender GetRender(ulong uid)
            {
                BaseRender br = null;
                GetRender(uid, out br);
                return br;
            }              

            /// <summary>
            /// Disposes renders whose _canClear is set and keeps the rest. The kept ones are
            /// gathered in _locallist and re-added after Clear, because entries cannot be removed
            /// from a dictionary while its Values are enumerated. Returns false only when the type
            /// was never registered; AllRender clears every type.
            /// </summary>
            public bool ClearRenderType(RenderType rendertype)
            {
                Dictionary<ulong, BaseRender> _list = null;
                if (rendertype != RenderType.AllRender)
                {
                    if (_renderList.TryGetValue(rendertype, out _list))
                    {                        
                        foreach (BaseRender br in _list.Values)
                        {
                            if (br._canClear)
                            {
                                br.Dispose();
                            }
                            else
                            {
                                _locallist.Add(br);
                            }
                        }
                        _renderList[rendertype].Clear();

                        for (int i = 0; i < _locallist.Count; i++)
                        {
                            _renderList[rendertype].Add(_locallist[i].UID, _locallist[i]);
                        }
                        _locallist.Clear();
                        return true;
                    }
                    return false;
                }
                return ClearAll();
            }
            /// <summary>
            /// Clears types 0 to 3 and always returns true; dummies are not touched.
            /// </summary>
            public bool ClearAll()
            {
                int sum = 4;
                for (int i = 0; i < sum; i++)
                {
                    ClearRenderType((RenderType)i);
                }
                return true;
            }
            public int GetCount(RenderType renderType)
            {
                Dictionary<ulong,BaseRender> _list = null;
                if (_renderList.TryGetValue(renderType, out _list))
                {
                    return _list.Count;
                }
                return 0;
            }
            /// <summary>
            /// The sum of the per-type counts for types 0 to 3; dummies are excluded.
            /// </summary>
            public int GetCount()
            {
                int sum = 0;
                int l = 4;
                for (int i = 0; i < l; i++)
                {
                    sum += GetCount((RenderType)i);
                }
                return sum;
            }

            /// <summary>
            /// A snapshot of a render's type and UID taken when removal is requested; _RemoveRender
            /// uses these values, not the render's current ones.
            /// </summary>
            class RemoveItem
            {
                public RenderType renderType;
                public ulong UID;
                public BaseRender baseRender;

                public RemoveItem(BaseRender baserender, RenderType rendertype, ulong uid)
                {
                    baseRender = baserender;
                    renderType = rendertype;
                    UID = uid;
                }
            }
        }
    }
}
