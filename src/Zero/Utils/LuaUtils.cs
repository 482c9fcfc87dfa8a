/*
 * Gathers helpers for image loading and caching, screen captures, file access, transform access
 * and string-ID lookups. LoadImage runs as a coroutine through CoroutineMgr. It names each URL by
 * its MD5, keeps downloads as JPG files in a temporary cache folder and keeps textures in the
 * singleton's dictionaries. SavePng and CaptureScreenshot share the isSaving flag, so only one
 * capture runs at a time. The resource, sprite and UI wrappers take integer IDs that must first be
 * registered with RegisterLuaStr. They resolve the IDs through GetLuaStr and return silently when
 * a string is missing.
 */
using Game.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using MELRAVO.Game.Res;
using Zero.Game.Consts;
using Zero.ZeroEngine.Base;
using Zero.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Profiling;

namespace Zero.Utils
{
    public class LuaUtils
    {
        private static LuaUtils _instance;
        /// <summary>
        /// Created lazily on first access; the instance owns the image caches and the isSaving
        /// flag.
        /// </summary>
        public static LuaUtils instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LuaUtils ();
                }
                return _instance;
            }
        }


        /// <summary>
        /// MD5 names whose JPG is believed to exist in the photo cache folder; values are only ever
        /// set to true.
        /// </summary>
        private Dictionary<string, bool> caches = new Dictionary<string, bool>();
        /// <summary>
        /// MD5 name to loaded texture; entries whose texture has been destroyed read as null and
        /// are reloaded or pruned.
        /// </summary>
        private Dictionary<string, Texture2D> texCache = new Dictionary<string, Texture2D>();
        public LuaUtils()
        {
        }
        public static string sdkChannel = "0";
        public void LogToAPM(int code, string msg)
        {
        }
        /// <summary>
        /// Starts LoadImage on the shared coroutine runner, so the image is filled in on later
        /// frames.
        /// </summary>
        public void LoadImageByWWW(string url, RawImage image)
        {
            CoroutineMgr.instance.StartCorountine(LoadImage(url, image));
        }
        /// <summary>
        /// Hashes the ASCII bytes of url and returns 32 uppercase hex characters; non-ASCII
        /// characters become '?' before hashing, so URLs differing only in them share a name.
        /// </summary>
        public string GetMd5ByUrl(string url)
        {
            var md5 = MD5.Create();
            byte[] b = Encoding.ASCII.GetBytes(url);
            byte[] newMd5 = md5.ComputeHash(b);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < newMd5.Length; i++)
            {
                sb.Append(newMd5[i].ToString("X2"));
            }
            string md5str = sb.ToString();
            return md5str;
        }
        /// <summary>
        /// Coroutine that shows url's image in image. It reads the disk copy when one exists and
        /// saves the first successful network download as JPG for later loads.
        /// </summary>
        public IEnumerator LoadImage(string url, RawImage image)
        {
            // Above 15 entries, only entries whose texture is null are removed; live textures
            // stay, so the cache can remain larger than 15.
            if (texCache.Count > 15)
            {
                // Keys are copied first because removing from a Dictionary while enumerating it
                // throws.
                foreach (var k in new List<string>(texCache.Keys))
                {
                    if (texCache.ContainsKey(k) && texCache[k] == null)
                    {
                        texCache.Remove(k);
                    }
                }
            }
            // With GAME_INNERNET set, the image is downloaded every time, with no disk or memory
            // caching and without hiding image.
            if (GameDefine.GAME_INNERNET)
            {
                var www1 = new WWW(url);
                yield return www1;
                var texture = new Texture2D(128, 128, TextureFormat.DXT1, false);
                www1.LoadImageIntoTexture(texture);
                image.texture = texture;
                yield break;
            }
            string md5 = GetMd5ByUrl(url);
            // Hidden until the texture is assigned at the end.
            image.gameObject.SetActive(false);
            var dir = Path.Combine(UnityEngine.Application.temporaryCachePath, "photo");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string localUrl = Path.Combine(dir, md5 + ".jpg");
            if (caches.ContainsKey(md5))
            {
                if (File.Exists(localUrl))
                {
                    url = "file://" + localUrl;
                }
                else
                {
                    caches.Remove(md5);
                }
            }
            else
            {
                if (File.Exists(localUrl))
                {
                    url = "file://" + localUrl;
                    caches[md5] = true;
                }
            }
            Texture2D texture2 = null;
            if (texCache.ContainsKey(md5))
            {
                texture2 = texCache[md5];
            }
            // A missing or destroyed texture triggers a load from the file or the network.
            if (texture2 == null)
            {
                var www2 = new WWW(url);
                yield return www2;
                // Writes only when the name was not yet recorded and the request had no error, so
                // a load that came from the disk copy is not written back.
                if (!caches.ContainsKey(md5) && string.IsNullOrEmpty(www2.error))
                {
                    caches[md5] = true;
                    File.WriteAllBytes(localUrl, www2.texture.EncodeToJPG());
                }
                // The 128x128 DXT1 texture is only a target; LoadImageIntoTexture replaces its
                // contents with the loaded image.
                texture2 = new Texture2D(128, 128, TextureFormat.DXT1, false);
                www2.LoadImageIntoTexture(texture2);
            }

            texCache[md5] = texture2;
            image.texture = texture2;
            image.gameObject.SetActive(true);
        }

        private bool isSaving = false;

        /// <summary>
        /// Ignores the call, with a warning, while an earlier capture is still running;
        /// CaptureScreenshot clears the flag when it finishes.
        /// </summary>
        public void SavePng(RawImage image, string imageName)
        {
            if (isSaving)
            {
                XLogger.Warning("正在保存...");
                return;
            }
            isSaving = true;
            CoroutineMgr.instance.StartCorountine(CaptureScreenshot(image, imageName));
        }

        public IEnumerator CaptureScreenshot(RawImage image, string imageName)
        {
            // Waiting for the end of the frame lets ReadPixels capture the fully rendered screen.
            yield return new WaitForEndOfFrame();

            // The first two children of image mark the capture corners. Their screen x distance
            // sets the side of a square that starts at the first child's screen point and extends
            // up and to the right.
            Transform worldPos1 = image.gameObject.transform.GetChild(0);
            Transform worldPos2 = image.gameObject.transform.GetChild(1);

            Vector3 p1 = GameGlobal.uiCamera.WorldToScreenPoint(worldPos1.position);
            Vector3 p2 = GameGlobal.uiCamera.WorldToScreenPoint(worldPos2.position);

            float width = p2.x - p1.x;
            // The side length is truncated to whole pixels, while the read rectangle keeps the
            // fractional corner.
            screenShot = new Texture2D((int)width, (int)width, TextureFormat.RGB24, false);
            screenShot.ReadPixels(new Rect(p1.x, p1.y, width, width), 0, 0);
            screenShot.Apply();
            byte[] bytes = screenShot.EncodeToPNG();

            string root = UnityEngine.Application.persistentDataPath;
            if (GameDefine.GAME_INNERNET)
            {
                root = "D://";
            }
            // Writes to the code folder under root, replacing an earlier file of the same name.
            string imPath = root + "/code/" + imageName + ".png";
            string dirPath = root + "/code/";

            if (File.Exists(imPath))
            {
                File.Delete(imPath);
            }
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            File.WriteAllBytes(imPath, bytes);

            // On iOS the SDK receives the full file path; elsewhere it receives the folder path.
            if (GameDefine.UNITY_IOS)
            {
                SDKProxy.instance.saveMyQrCode(imageName, imPath);
            }
            else
            {
                SDKProxy.instance.saveMyQrCode(imageName, dirPath);
            }
            isSaving = false;
        }

        private Texture2D screenShot;

        /// <summary>
        /// 创建二维码图片
        /// </summary>
        public static Texture2D RenderQR(GameObject go)
        {
            // go is not read; the result is a 256x256 copy of the screen region starting at the
            // screen centre and extending up and right.
            Texture2D screenShot = new Texture2D(256, 256, TextureFormat.RGB24, false);
            screenShot.ReadPixels(new Rect(Screen.width * 0.5f, Screen.height * 0.5f, 256, 256), 0, 0);
            screenShot.Apply();
            return screenShot;
        }

        public static void SaveQrCode(GameObject go, string imageName)
        {
            // Captures that screen region and writes it to code/<imageName>.png under
            // persistentDataPath, or under the D: root when GAME_INNERNET is set.
            Texture2D screenShot = RenderQR(go);
            string root = Application.persistentDataPath;

            if (GameDefine.GAME_INNERNET)
            {
                root = "D://";
            }

            string imPath = Path.Combine(root, "code/" + imageName + ".png");

            string dirPath = Path.Combine(root, "code");

            if (File.Exists(imPath)) {
                File.Delete(imPath);
            }
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            // The texture is destroyed only after its bytes are on disk.
            byte[] buffer = screenShot.EncodeToJPG();
            File.WriteAllBytes(imPath, buffer);
            UnityEngine.Object.Destroy(screenShot);
        }

        /// <summary>
        /// Copies im2's pixels into the centre of im1 and writes the result to
        /// code/&lt;imageName&gt;.png under persistentDataPath; nothing is returned. Both textures
        /// must be Texture2D with readable pixels, and im2 must fit inside im1.
        /// </summary>
        public static void MergeTwoTexture(Texture im1, Texture im2, string imageName)
        {
            string imPath = Path.Combine(Application.persistentDataPath, "code/" + imageName + ".png");
            string dirPath = Path.Combine(Application.persistentDataPath, "code");
            if (File.Exists(imPath))
            {
                File.Delete(imPath);
            }
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath); 
            }

            Texture2D tex1 = im1 as Texture2D;
            Texture2D tex2 = im2 as Texture2D;

            Color[] pixVals1 = tex1.GetPixels();
            Color[] pixVals2 = tex2.GetPixels();

            Texture2D tex = new Texture2D(tex1.width, tex1.height);
            // 进行叠加的区域的边界.中心点位置需要自己计算
            int startxBorder = (tex1.width - tex2.width) / 2;
            // Example: a 256x256 im1 and a 64x64 im2 give the range 96 to 159 on both axes.
            int startyBorder = (tex1.height - tex2.height) / 2;
            int endxBorder = (tex1.width + tex2.width) / 2;
            int endyBorder = (tex1.height + tex2.height) / 2;

            int width = tex1.width;

            for (int i = startxBorder; i < endxBorder; i++)
            {
                for (int j = startyBorder; j < endyBorder; j++)
                {
                    // GetPixels arrays run row by row from the bottom-left, so index = row * width
                    // + column. In the example above, result pixel (100, 120) takes im2 index 24 *
                    // 64 + 4 = 1540.
                    int x = (j - startyBorder) * tex2.width + (i - startxBorder);
                    pixVals1[j * width + i] = pixVals2[x];
                }
            }

            tex.SetPixels(pixVals1);
            byte[] buffer = tex.EncodeToJPG();
            File.WriteAllBytes(imPath, buffer);
        }

        /// <summary>
        /// With force true, files and subfolders are removed too; a missing path is ignored.
        /// </summary>
        public static void DeleteDirectory(string path, bool force)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, force);
            }
        }

        /// <summary>
        /// Lists only the files directly in path, not those in subfolders.
        /// </summary>
        public static string[] GetFiles(string path)
        {
            return Directory.GetFiles(path);
        }


        /// <summary>
        /// 设置物体的状态,如果是gameobject本身设置一次则不再设置，以加快效率
        /// </summary>
        /// <param name="go"></param>
        /// <param name="isShow"></param>
        public static void SetActive(GameObject go, bool isShow)
        {
            // Only the object's own flag is compared, so the parent's active state has no effect
            // on the skip.
            if (go.activeSelf == isShow)
            {
                return;
            }
            go.SetActive(isShow);
        }

        /// <summary>
        /// 设置世界位置
        /// </summary>
        /// <param name="go"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void SetPos(GameObject go, float x, float y, float z)
        {
            go.transform.position = new Vector3(x, y, z);
        }

        /// <summary>
        /// 设置本地位置
        /// </summary>
        /// <param name="go"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void SetLocalPos(GameObject go, float x, float y, float z)
        {
            go.transform.localPosition = new Vector3(x, y, z);
        }

        /// <summary>
        /// 设置角度
        /// </summary>
        /// <param name="go"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void SetLocalRotation(GameObject go, float x, float y, float z)
        {
            go.transform.localRotation = Quaternion.Euler(x, y, z);
        }

        /// <summary>
        /// 设置缩放
        /// </summary>
        /// <param name="go"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void SetLocalScale(GameObject go, float x, float y, float z)
        {
            go.transform.localScale = new Vector3(x, y, z);
        }

        /// <summary>
        /// 复制go下体的localtransform
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        public static void PasteTransformComponentValues(GameObject lhs, GameObject rhs)
        {
            // Copies local values only, so lhs matches rhs in world space only when both share the
            // same parent.
            lhs.transform.localPosition = rhs.transform.localPosition;
            lhs.transform.localRotation = rhs.transform.localRotation;
            lhs.transform.localScale = rhs.transform.localScale;
        }

        /// <summary>
        /// 设置UI世界位置
        /// </summary>
        /// <param name="rectTran"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void SetPos_RectTransform(RectTransform rectTran, float x, float y, float z)
        {
            rectTran.position = new Vector3(x, y, z);
        }

        /// <summary>
        /// 设置UI本地位置
        /// </summary>
        /// <param name="rectTran"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void SetLocalPos_RectTransform(RectTransform rectTran, float x, float y, float z)
        {
            rectTran.localPosition = new Vector3(x, y, z);
        }

        /// <summary>
        /// 设置UI角度
        /// </summary>
        /// <param name="rectTran"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void SetLocalRotation_RectTransform(RectTransform rectTran, float x, float y, float z)
        {
            rectTran.localRotation = Quaternion.Euler(x, y, z);
        }

        /// <summary>
        /// 设置UI缩放
        /// </summary>
        /// <param name="rectTran"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void SetLocalScale_RectTransform(RectTransform rectTran, float x, float y, float z)
        {
            rectTran.localScale = new Vector3(x, y, z);
        }

        /// <summary>
        /// 设置宽高
        /// </summary>
        /// <param name="rectTran"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void SetWidthHeight_RectTransform(RectTransform rectTran, float width, float height)
        {
            // sizeDelta equals the visible size only when the anchors coincide; with stretched
            // anchors it is added to the anchored area.
            rectTran.sizeDelta = new Vector2(width, height);
        }

        /// <summary>
        /// 获取物体的世界位置
        /// </summary>
        /// <param name="go"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void GetPos(GameObject go, out float x, out float y, out float z)
        {
            // Splits the vector into three out values; the other getters below do the same for
            // local position, scale and the RectTransform equivalents.
            Vector3 newVec = go.transform.position;
            x = newVec.x;
            y = newVec.y;
            z = newVec.z;
        }

        /// <summary>
        /// 获取物体的本地位置
        /// </summary>
        /// <param name="go"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void GetLocalPos(GameObject go, out float x, out float y, out float z)
        {
            Vector3 newVec = go.transform.localPosition;
            x = newVec.x;
            y = newVec.y;
            z = newVec.z;
        }

        /// <summary>
        /// 获取物体的本地缩放
        /// </summary>
        /// <param name="go"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void GetLocalScale(GameObject go, out float x, out float y, out float z)
        {
            Vector3 newVec = go.transform.localScale;
            x = newVec.x;
            y = newVec.y;
            z = newVec.z;
        }

        /// <summary>
        /// 获取UI世界位置
        /// </summary>
        /// <param name="rectTran"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void GetPos_RectTransform(RectTransform rectTran, out float x, out float y, out float z)
        {
            Vector3 newVec = rectTran.position;
            x = newVec.x;
            y = newVec.y;
            z = newVec.z;
        }

        /// <summary>
        /// 获取UI本地位置
        /// </summary>
        /// <param name="rectTran"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void GetLocalPos_RectTransform(RectTransform rectTran, out float x, out float y, out float z)
        {
            Vector3 newVec = rectTran.localPosition;
            x = newVec.x;
            y = newVec.y;
            z = newVec.z;
        }

        /// <summary>
        /// 获取UI本地缩放
        /// </summary>
        /// <param name="rectTran"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public static void GetLocalScale_RectTransform(RectTransform rectTran, out float x, out float y, out float z)
        {
            Vector3 newVec = rectTran.localScale;
            x = newVec.x;
            y = newVec.y;
            z = newVec.z;
        }


        /// <summary>
        /// 设置物体及其子物体的层
        /// </summary>
        /// <param name="go"></param>
        /// <param name="layer"></param>
        public static void SetLayerRecursively(GameObject go, int layer)
        {
            go.SetLayerRecursively(layer);
        }

        /// <summary>
        /// Includes inactive children. An empty tag gives every renderer the material; otherwise
        /// only renderers whose object has that tag get it.
        /// </summary>
        public static void SetRenderersMat(GameObject go, Material mat, string tag = "")
        {
            Renderer[] rs = go.GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < rs.Length; ++i)
            {
                if (string.IsNullOrEmpty(tag) || rs[i].gameObject.CompareTag(tag))
                {
                    rs[i].material = mat;
                }
            }
        }

        public static bool IsPlayerModelTag(GameObject go)
        {
            return go.CompareTag(LayerType.Tag_PlayerModel);
        }


        /// <summary>
        /// Integer ID to string registry that every ID-based wrapper below reads; nothing here
        /// removes entries.
        /// </summary>
        static Dictionary<int, string> _luaStrDict = new Dictionary<int, string>();
        /// <summary>
        /// A duplicate ID is logged and ignored, so the first registered string stays.
        /// </summary>
        public static void RegisterLuaStr(int strID, string str)
        {
            if (_luaStrDict.ContainsKey(strID))
            {
                XLogger.Error("The str ID [{0}] is exists, value: {1}, str: {2}", strID, _luaStrDict[strID], str);
                return;
            }

            _luaStrDict.Add(strID, str);
        }

        /// <summary>
        /// An unknown ID is logged and yields null, which the wrappers treat as a reason to return
        /// without forwarding.
        /// </summary>
        public static string GetLuaStr(int strID)
        {
            if (!_luaStrDict.ContainsKey(strID))
            {
                XLogger.Error("The str ID [{0}] is not exists", strID);
                return null;
            }

            return _luaStrDict[strID];
        }

        /// <summary>
        /// An unknown ID or empty string begins no sample.
        /// </summary>
        public static void Profiler_BeginSample(int strID)
        {
            string sampleName = GetLuaStr(strID);
            if (string.IsNullOrEmpty(sampleName))
            {
                return;
            }
            Profiler.BeginSample(sampleName);
        }


        public static void ResManager_LoadRes(int strID, ResManager.LoadFinished onLoaded, object param = null, LoadPriority prior = LoadPriority.Normal)
        {
            string resPath = GetLuaStr(strID);
            if (string.IsNullOrEmpty(resPath))
            {
                return;
            }
            ResManager.Instance.LoadRes(resPath, onLoaded, param, prior);
        }

        /// <summary>
        /// Resolves strID to a path the same way ResManager_LoadRes does before cancelling with the
        /// given callback.
        /// </summary>
        public static void ResManager_CancelLoadRes(int strID, ResManager.LoadFinished onLoaded)
        {
            string resPath = GetLuaStr(strID);
            if (string.IsNullOrEmpty(resPath))
            {
                return;
            }
            ResManager.Instance.CancelLoadRes(resPath, onLoaded);
        }

        /// <summary>
        /// Returns null when either ID is unknown or maps to an empty string.
        /// </summary>
        public static UnityEngine.Sprite USpriteMgr_GetPreloadSprite(int atlasPathID, int sprNameID)
        {
            string atlasPath = GetLuaStr(atlasPathID);
            string sprName = GetLuaStr(sprNameID);

            if (string.IsNullOrEmpty(atlasPath) || string.IsNullOrEmpty(sprName))
            {
                return null;
            }

            return USpriteMgr.Instance.GetPreloadSprite(atlasPath, sprName);
        }

        /// <summary>
        /// A default ID of 0 means no default and passes an empty string, while an unregistered
        /// non-zero default ID passes null. The call is skipped entirely when the atlas folder or
        /// sprite name cannot be resolved.
        /// </summary>
        public static void USpriteMgr_SetImgSpriteAsync(Image img, int atlasDirID, int sprNameID, int defaultAtlasPathID = 0, int defaultSprNameID = 0)
        {
            string atlasDir = GetLuaStr(atlasDirID);
            string sprName = GetLuaStr(sprNameID);

            if (string.IsNullOrEmpty(atlasDir) || string.IsNullOrEmpty(sprName))
            {
                return;
            }

            string defaultAtlasPath = "";
            if (defaultAtlasPathID != 0)
            {
                defaultAtlasPath = GetLuaStr(defaultAtlasPathID);
            }

            string defaultSprName = "";
            if (defaultSprNameID != 0)
            {
                defaultSprName = GetLuaStr(defaultSprNameID);
            }

            USpriteMgr.Instance.SetImgSpriteAsync(img, atlasDir, sprName, defaultAtlasPath, defaultSprName, false);
        }

        /// <summary>
        /// Same as USpriteMgr_SetImgSpriteAsync, except that the last argument to SetImgSpriteAsync
        /// is true instead of false.
        /// </summary>
        public static void USpriteMgr_SetImgNativeSpriteAsync(Image img, int atlasDirID, int sprNameID, int defaultAtlasPathID = 0, int defaultSprNameID = 0)
        {
            string atlasDir = GetLuaStr(atlasDirID);
            string sprName = GetLuaStr(sprNameID);

            if (string.IsNullOrEmpty(atlasDir) || string.IsNullOrEmpty(sprName))
            {
                return;
            }

            string defaultAtlasPath = "";
            if (defaultAtlasPathID != 0)
            {
                defaultAtlasPath = GetLuaStr(defaultAtlasPathID);
            }

            string defaultSprName = "";
            if (defaultSprNameID != 0)
            {
                defaultSprName = GetLuaStr(defaultSprNameID);
            }

            USpriteMgr.Instance.SetImgSpriteAsync(img, atlasDir, sprName, defaultAtlasPath, defaultSprName, true);
        }

        /// <summary>
        /// Each UIResMgr wrapper resolves strID to a UI path and returns without calling UIResMgr
        /// when the path is unknown or empty.
        /// </summary>
        public static void UIResMgr_GetUIGO(int strID, UIResMgr.UIGOLoaded callback, bool isUnload)
        {
            string uiPath = GetLuaStr(strID);
            if (string.IsNullOrEmpty(uiPath))
            {
                return;
            }
            UIResMgr.Instance.GetUIGO(uiPath, callback, isUnload);
        }

        public static void UIResMgr_GetUIGOAndUnload(int strID, UIResMgr.UIGOLoaded callback)
        {
            string uiPath = GetLuaStr(strID);
            if (string.IsNullOrEmpty(uiPath))
            {
                return;
            }
            UIResMgr.Instance.GetUIGOAndUnload(uiPath, callback);
        }

        public static void UIResMgr_CancelGetUIGO(int strID, UIResMgr.UIGOLoaded callback)
        {
            string uiPath = GetLuaStr(strID);
            if (string.IsNullOrEmpty(uiPath))
            {
                return;
            }

            UIResMgr.Instance.CancelGetUIGO(uiPath, callback);
        }

        public static void UIResMgr_ReleaseUIGO(int strID, UIResMgr.UIGOLoaded callback)
        {
            string uiPath = GetLuaStr(strID);
            if (string.IsNullOrEmpty(uiPath))
            {
                return;
            }

            UIResMgr.Instance.ReleaseUIGO(uiPath, callback);
        }
    }
}
