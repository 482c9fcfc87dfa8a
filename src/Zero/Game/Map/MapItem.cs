/*
 * Loads a map prefab, its lightmap textures and optional pathfinding data in parallel through
 * ResManager, then builds the map scene. StartLoad issues every request, and each callback stores
 * its resource, sets a flag and calls TotalOK. TotalOK does nothing until all three flags are
 * true; then it instantiates the map at the origin, installs the lightmaps, passes the graph bytes
 * to AStarPathManager, combines the map for static batching and invokes the MapData callback. A
 * failed load cancels the rest and invokes the same callback with Done still false. UnInstal
 * releases every resource and clears the scene state.
 */
using UnityEngine;
using System.Collections.Generic;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;

namespace Zero.Game.Map
{
    public class MapItem
    {
        /// <summary>
        /// Held by reference: its paths are copied at StartLoad, but CallBack is read only when
        /// loading ends, and ReLoad reads the paths again.
        /// </summary>
        MapData _md;
        /// <summary>
        /// True from issuing the requests until completion, failure or Cancel; ErrorLoad and Cancel
        /// act only while it is set.
        /// </summary>
        bool _loading;
        bool _done;

        GameObject _map;
        string _mapPath;
        ResItem _mapItem;
        bool _mapOK;

        string[] _lightmapPath;
        Texture2D[] _lightmap;
        ResItem[] _lightmapItem;
        bool _lightmapOK;
        /// <summary>
        /// The number of lightmaps expected and the number received so far; the lightmap part
        /// completes when the counter reaches the count.
        /// </summary>
        int _lightmapCount;
        int _lightmapCounter;

        string _mapDataPath;
        ResItem _mapDataItem;
        bool _mapDataOK;
        public MapItem()
        {
            _done = false;
        }
        public bool Done
        {
            get { return _done; }
        }

        public void StartLoad(MapData MD)
        {
            // Any previous load is cancelled and its resources released before the new requests
            // start.
            Dispose();

            _md = MD;

            _mapPath = MD.MapPath;
            _lightmapPath = MD.LigthMapPath;
            _mapDataPath = MD.MapDataPath;

            // A null map path loads nothing: Done stays false and CallBack is never invoked.
            if (_mapPath != null)
            {
                _mapOK = false;
                _loading = true;

                _lightmap = new Texture2D[_lightmapPath.Length];
                _lightmapItem = new ResItem[_lightmapPath.Length];
                _lightmapCount = _lightmapPath.Length;
                _lightmapCounter = 0;
                // With no lightmaps the flag starts true, since 0 equals 0; with three lightmaps
                // it waits for the third LightMapOK.
                _lightmapOK = (_lightmapCount == _lightmapCounter);

                _mapDataOK = false;

                ResManager.Instance.LoadRes(_mapPath, MapOK);

                for (int i = 0; i < _lightmapPath.Length; i++)
                {
                    // Each request carries its index, so every texture lands in its own slot
                    // whatever order the loads finish in.
                    ResManager.Instance.LoadRes(_lightmapPath[i], LightMapOK, i);
                }

                if (_mapDataPath != null)
                {
                    ResManager.Instance.LoadRes(_mapDataPath, MapDataOK);
                }
                else
                {
                    // Without map data its flag is set at once and TotalOK is tried here. If the
                    // other callbacks have already run, completion is not missed; otherwise
                    // TotalOK returns early.
                    _mapDataOK = true;

                    TotalOK();
                }
            }
        }
        public void ReLoad()
        {
            StartLoad(_md);
        }

        public void MapOK(LoadResult lr)
        {
            if (lr.item != null)
            {
                _mapOK = true;
                _mapItem = lr.item;
                // Any map instance left from before is destroyed; TotalOK creates the new one from
                // the loaded asset.
                if (_map != null)
                {
                    GameObject.DestroyImmediate(_map);
                }
                _map = null;

                TotalOK();
            }
            else
            {
                ErrorLoad();
            }
        }

        public void LightMapOK(LoadResult lr)
        {
            if (lr.item != null)
            {
                // The index passed to LoadRes comes back as the request parameter.
                int seed = (int)lr.param;
                _lightmapItem[seed] = lr.item;
                _lightmap[seed] = lr.item.res as Texture2D;
                _lightmapCounter++;
                if (_lightmapCounter == _lightmapCount)
                {
                    _lightmapOK = true;
                    TotalOK();
                }
            }
            else
            {
                ErrorLoad();
            }
        }

        public void MapDataOK(LoadResult lr)
        {
            if (lr.item != null)
            {
                _mapDataOK = true;
                _mapDataItem = lr.item;
                TotalOK();
            }
            else
            {
                ErrorLoad();
            }
        }
        public void TotalOK()
        {


            // Every callback calls here, and only the last of the three parts to finish gets past
            // this check.
            if (!_mapOK || !_lightmapOK || !_mapDataOK)
            {
                return;
            }

            _loading = false;
            _map = GameObject.Instantiate(_mapItem.res) as GameObject;
            _map.transform.position = Vector3.zero;
            _done = true;

            List<LightmapData> datalist = new List<LightmapData>();
            if (_lightmap != null && _lightmap.Length > 0)
            {
                for (int i = 0; i < _lightmap.Length; i++)
                {
                    LightmapData lm = new LightmapData();
                    // Slot i of LightmapSettings.lightmaps gets the texture from path i, so the
                    // paths must be listed in the index order that the map's renderers use.
                    lm.lightmapLight = _lightmap[i];
                    datalist.Add(lm);
                }
            }
            // The whole lightmap set is replaced, with an empty array when the map has no
            // lightmaps.
            LightmapSettings.lightmaps = datalist.ToArray();

            if (_mapDataItem != null)
            {
                // The graph bytes are handed over and the text asset is released at once, so
                // UnInstal has map data to release only if loading stopped before this point.
                AStarPathManager.Instance.SetGraphData((_mapDataItem.res as TextAsset).bytes);
                _mapDataItem.ReleaseRef();
                _mapDataItem = null;
            }

            _map.isStatic = true;
            // Combine prepares the instance's meshes for static batching; after that, the batched
            // meshes cannot be moved.
            StaticBatchingUtility.Combine(_map);
            if (_md.CallBack != null)
            {
                _md.CallBack();
            }

        }



        void ErrorLoad()
        {
            // Later failures do nothing once the load has been cancelled or has finished.
            if (!_loading)
            {
                return;
            }
            Cancel();

            // A failure reports through the same CallBack as success; callers tell them apart by
            // Done, which stays false here.
            if (_md.CallBack != null)
            {
                _md.CallBack();
            }


        }


        public void Cancel()
        {
            // All three kinds of request are withdrawn while loading, whether or not they have
            // already finished. Resources already delivered stay held until UnInstal.
            if (_loading)
            {
                ResManager.Instance.CancelLoadRes(_mapPath, MapOK);
                for (int i = 0; i < _lightmapCount; i++)
                {
                    ResManager.Instance.CancelLoadRes(_lightmapPath[i], LightMapOK);
                }
                if (_mapDataPath != null)
                {
                    ResManager.Instance.CancelLoadRes(_mapDataPath, MapDataOK);
                }
            }
            _loading = false;



        }
        public void UnInstal()
        {
            if (_mapItem != null)
            {
                _mapItem.ReleaseRef();
                _mapItem = null;
            }
            // _lightmapCount is 0 before any StartLoad, so the still-null arrays are not touched
            // when a fresh MapItem is disposed.
            for (int i = 0; i < _lightmapCount; i++)
            {
                if (_lightmapItem[i] != null)
                {
                    _lightmapItem[i].ReleaseRef();
                    _lightmapItem[i] = null;
                }
                _lightmap[i] = null;
            }

            if (_mapDataItem != null)
            {
                _mapDataItem.ReleaseRef();
                _mapDataItem = null;
            }

            if (_map != null)
            {
                GameObject.DestroyImmediate(_map);
            }
            _map = null;
            _done = false;

            // The pathfinding graph is cleared even if this map never set one.
            AStarPathManager.Instance.SetGraphNone();
        }

        public void Update(float deltaTime)
        {
        }
        public void Dispose()
        {
            // Pending requests are withdrawn before UnInstal releases the resources already
            // delivered.
            Cancel();
            UnInstal();
        }
    }
}
