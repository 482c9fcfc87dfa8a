/*
 * Holds the paths and completion callback that a MapItem load reads: one map, any number of
 * lightmaps in order, and optional map data. Reset clears it for reuse.
 */
using System.Collections.Generic;

namespace Zero.Game.Map
{
    public class MapData
    {
        public string MapPath;
        List<string> _lightMapPath = new List<string>();        
        public string MapDataPath;
        public System.Action CallBack;
        /// <summary>
        /// Returns a new array copy on each call.
        /// </summary>
        public string[] LigthMapPath
        {
            get { return _lightMapPath.ToArray(); }
        }

        public void AddLightMap(string path)
        {
            _lightMapPath.Add(path);
        }

        public void Reset()
        {
            MapPath = null;
            _lightMapPath.Clear();
            MapDataPath = null;
            CallBack = null;
        }
    }
}
