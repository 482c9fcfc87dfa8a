/*
 * Serves Lua source bytes from one AssetLoadDict filled from the Lua list bundle, keyed by file
 * names with a shared prefix removed. Init starts that load. getLuaBytes looks names up and
 * records each request, so RemoveUsedLuaBytes can later unload exactly those assets, while
 * DestroyLuaBytes unloads all of them.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;
using Zero.ZeroEngine.Base;

namespace Zero.ZeroEngine.Game
{
    public class LuaFileManager
    {
        public static LuaFileManager Instance
        {
            get { return _instance; }
        }

        private static readonly LuaFileManager _instance = new LuaFileManager();

        private List<string> _usedLuas = new List<string>();
        private AssetLoadDict _luaBytesDict = new AssetLoadDict();

        private LuaFileManager()
        {
        }

        public void Init(AssetLoadDict.LoadHandle onLoaded)
        {
            _luaBytesDict.Load(GameCommPaths.LuaListFilePath, onLoaded);
        }

        public byte[] getLuaBytes(string luaFileName)
        {
            XLogger.Assert(luaFileName.StartsWith(GameCommPaths.LuaListPrePath));
            //去掉前缀
            string name = luaFileName.Substring(GameCommPaths.LuaListPrePath.Length);
            // The name is recorded even when the asset is missing or was requested before, so
            // duplicates can appear; DestroyAsset accepts repeats and absent names.
            _usedLuas.Add(name);
            TextAsset ta = _luaBytesDict.GetAsset<TextAsset>(name);
            if (ta != null)
            {
                return ta.bytes;
            }
            return null;
        }

        public void RemoveLuaBytes(string luaFileName)
        {
            XLogger.Assert(luaFileName.StartsWith(GameCommPaths.LuaListPrePath));
            //去掉前缀
            string name = luaFileName.Substring(GameCommPaths.LuaListPrePath.Length);
            _luaBytesDict.DestroyAsset(name);
        }

        public void RemoveUsedLuaBytes()
        {
            int size = _usedLuas.Count;
            for (int i = 0; i < size; ++i)
            {
                _luaBytesDict.DestroyAsset(_usedLuas[i]);
            }
            _usedLuas.Clear();
        }

        public void DestroyLuaBytes()
        {
            _luaBytesDict.Destroy();
        }
    }
}
