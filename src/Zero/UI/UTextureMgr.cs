/*
 * Pools UTextureCamera objects under a persistent modelRoot object. getUTextureCamera reuses the
 * most recently parked camera or builds a new one with the next index, and destroyCamera parks
 * deactivated cameras up to a limit and destroys the rest. Init must run first, because it creates
 * the active list, the root and the shared material that cameras use.
 */
using System.Collections.Generic;
using UnityEngine;
using Zero.Game;

namespace Zero.UI
{
    public class UTextureMgr
    {
        public static UTextureMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    return instance;
                }
                return instance;
            }
        }
        /// <summary>
        /// Most cameras kept deactivated for reuse; extra ones are destroyed.
        /// </summary>
        const int MAX_CACHE_NUM = 6;
        static UTextureMgr instance = new UTextureMgr();
        List<UTextureCamera> destroyCameraList = new List<UTextureCamera>();
        /// <summary>
        /// Incremented before each new camera, so the first gets index 1; parked cameras keep their
        /// index, so indexes are never reused.
        /// </summary>
        uint index = 0;
        GameObject Root;
        List<UTextureCamera> cameraList;
        public Material mat;
        public void Init()
        {
            Root = GameObject.Find("modelRoot");
            if (Root == null) Root = new GameObject("modelRoot");
            // Keeps the root and every camera under it across scene loads.
            GameObject.DontDestroyOnLoad(Root);
            cameraList = new List<UTextureCamera>();
            mat = new Material(Zero.ZeroEngine.Game.ShaderManager.Instance.FindShader("Custom/TransparentAlphaPattern"));
        }

        public UTextureCamera getUTextureCamera()
        {
            UTextureCamera camera = null;
            int num = destroyCameraList.Count;
            if (num > 0)
            {
                // Parked cameras are reused last in, first out.
                camera = destroyCameraList[num - 1];
                destroyCameraList.RemoveAt(num - 1);
                camera.SetActive(true);
            }
            else
            {
                index++;
                camera = new UTextureCamera(index, Root);
            }
            cameraList.Add(camera);
            return camera;
        }

        public bool destroyCamera(UTextureCamera cam)
        {
            if (cam != null)
            {
                // The result reports whether cam was in the active list; it is parked or destroyed
                // either way.
                bool ret = cameraList.Remove(cam);
                int num = destroyCameraList.Count;
                if (num < MAX_CACHE_NUM)
                {
                    cam.SetActive(false);
                    destroyCameraList.Add(cam);
                }
                else
                {
                    cam.destory();
                    cam = null;
                }
                return ret;
            }
            return false;
        }

        /// <summary>
        /// Destroys only parked cameras; cameras still in the active list are left alone.
        /// </summary>
        public void destroy()
        {
            for (int i = 0; i < destroyCameraList.Count; i++)
            {
                destroyCameraList[i].destory();
            }
            destroyCameraList.Clear();
        }

    }
}
