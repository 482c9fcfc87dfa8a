/*
 * Keeps the shaders loaded from an asset bundle in a table keyed by name, and falls back to
 * Shader.Find for names the table lacks.
 */
using UnityEngine;
using System.Collections.Generic;
using Zero.ZeroEngine.Base;

namespace Zero.ZeroEngine.Game
{
    public class ShaderManager
    {
        public static ShaderManager Instance
        {
            get { return _instance; }
        }

        private static readonly ShaderManager _instance = new ShaderManager();

        private Dictionary<string, Shader> _shaderDict = new Dictionary<string, Shader>();

        private ShaderManager(){}

        public void Init(AssetBundle ab)
        {
            // Each Init replaces the previous table, and a null bundle leaves it empty.
            _shaderDict.Clear();

            if (null == ab)
            {
                return;
            }

            Shader[] shaders = ab.LoadAllAssets<Shader>();
            foreach (Shader sh in shaders)
            {
                _shaderDict[sh.name] = sh;

                XLogger.Info("SSSSSS ShaderManager.Init(), shader name: {0}", sh.name);
            }
            Shader.WarmupAllShaders();
        }

        public Shader FindShader(string shaderName)
        {
            Shader sh = null;

            if (_shaderDict.TryGetValue(shaderName, out sh))
            {
                return sh;
            }

            // Returns null when the name is neither in the bundle table nor found by Shader.Find.
            sh = Shader.Find(shaderName);

            return sh;
        }

        public void RefreshShaders(GameObject go)
        {
        }
    }
}
