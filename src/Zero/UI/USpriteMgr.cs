/*
 * Loads UI sprites and assigns them to Images through two separate caches. The first builds atlas
 * names from directories under XRes/A_Common/ and loads AssetBundles through ResManager, either as
 * whole sprite arrays at startup (PreloadAtlas) or on demand into a per-atlas, per-sprite cache
 * (SetImgSpriteAsync). The second loads AssetLoadDict objects from Zero/UI/Atlas/ into _spriteDict
 * (SetImageSprite). Both give a waiting Image a placeholder sprite, queue the request by atlas
 * name, start one load for the first request only, and fill every queued Image when that load
 * finishes. Materials come only from _spriteDict, as the asset named after the atlas with a _mat
 * suffix.
 */
using UnityEngine;
using System.Collections.Generic;
using Zero.ZeroEngine.Game;
using UnityEngine.UI;
using System;
using System.Linq;
using System.IO;
using Zero.Game;
using Zero.ZeroEngine.Base;

namespace Zero.UI
{
    public class USpriteMgr
    {
        public static readonly string AtlasPrePath = "XRes/A_Common/";

        public static readonly string CommonAtlas = AtlasPrePath + "common";
        public static readonly string CommonNewAtlas = AtlasPrePath + "commonnew";
        public static readonly string RankIconAtlas = AtlasPrePath + "icons/rank";
        public static readonly string GradeIconAtlas = AtlasPrePath + "icons/grade";
        public static readonly string MallIconAtlas = AtlasPrePath + "icons/mall";
        public static readonly string HeadIconAtlas = AtlasPrePath + "icons/head";
        public static readonly string NumbersAtlas = AtlasPrePath + "numbers";
        public static readonly string GoalAtlas = AtlasPrePath + "icons/goal";
        public static readonly string ItemAtlas = AtlasPrePath + "icons/item";
        public static readonly string BubbleIconAtlas = AtlasPrePath + "icons/bubble";
        public static readonly string BattleTeamAtlas = AtlasPrePath + "icons/BattleTeam";
        public static readonly string ChestAtlas = AtlasPrePath + "icons/chest";
        public static readonly string MaterialAtlas = AtlasPrePath + "icons/material";
        public static readonly string ProductAtlas = AtlasPrePath + "icons/product";

        public static readonly string ElementFoodAtlas = AtlasPrePath + "element/food";

        /// <summary>
        /// Caches the directory-to-name conversion done by GetAtlasNameByDir; GetPreloadSprite can
        /// only resolve directories already stored here.
        /// </summary>
        private Dictionary<string, string> _atlasNameDict = new Dictionary<string, string>(); //atlasDir -> atlasName
        private Dictionary<string, Sprite[]> _preloadSprListDict = new Dictionary<string, Sprite[]>(); //atlasName -> spr[]
        private Dictionary<string, Dictionary<string, Sprite>> _sprDict = new Dictionary<string, Dictionary<string, Sprite>>();  //atlasName -> sprName -> Spr
        /// <summary>
        /// _imgSetSprDataListDict and imgeInfoList hold the images waiting for an atlas, one list
        /// per atlas name.
        /// </summary>
        private Dictionary<string, Sprite> _sprInUIAtlasDict = new Dictionary<string, Sprite>();
        private AssetLoadDict.LoadHandle _onLoaded;
        /// <summary>
        /// _num counts finished preload callbacks, successful or not, against _maxNum, the number
        /// of atlases requested.
        /// </summary>
        private int _num;
        private int _maxNum;
        private Action<bool> _OnloadAtlas;

        
        public static USpriteMgr Instance
        {
            // Returns the static instance created in the field initializer; both branches return
            // the same field.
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
        /// Starts one bundle load per atlas directory in GlobalResMgr's preload list and calls the
        /// callback with true once all of them have reported back. With an empty list no load
        /// starts and the callback is not called here.
        /// </summary>
        public void PreloadAtlas(Action<bool> OnloadAtlas)
        {
            _OnloadAtlas = OnloadAtlas;
            _num = 0;
            List<string> atlasPreloadList = GlobalResMgr.Instance.UIPreloadAtlasPathList;
            _maxNum = atlasPreloadList.Count;
            for (int i = 0; i < atlasPreloadList.Count; i++)
            {
                string atlasDir = atlasPreloadList[i];
                // Also fills _atlasNameDict, which GetPreloadSprite needs later.
                string atlasName = GetAtlasNameByDir(atlasDir);
                XLogger.Info("preload atlas name: {0}", atlasName);
                string atlasABPath = ConvertToAtlasABPath(atlasDir);
                ResManager.Instance.SimLoadAB(atlasABPath, OnLoadAtlasAB);
            }
        }

        private void OnLoadAtlasAB(UnityEngine.Object asset, AssetBundle ab)
        {
            if (ab != null && asset != null)
            {
                Sprite[] sprArray = ab.LoadAllAssets<Sprite>();
                int pos = ab.name.LastIndexOf('/');
                // Atlas name is the bundle name's text after the last '/' and before its first
                // '.', so a bundle named a/b/icons_item.ab gives icons_item.
                string atlasName = ab.name.Substring(pos + 1, ab.name.Length - (pos + 1)).Split('.').First();
                // If two bundles yield the same name, the first sprite array is kept.
                if (!_preloadSprListDict.ContainsKey(atlasName))
                {
                    _preloadSprListDict.Add(atlasName, sprArray);
                }
            }
            // Counted even when the bundle or asset is null, so one failed atlas cannot keep the
            // callback from firing.
            _num++;
            if (_num >= _maxNum)
            {
                if (_OnloadAtlas != null)
                {
                    _OnloadAtlas(true);
                    // Cleared so a later callback cannot report completion a second time.
                    _OnloadAtlas = null;
                }
            }
        }

        /// <summary>
        /// Looks in the per-sprite cache first, then scans the preloaded array for a sprite with
        /// the same name and caches the match, so each sprite is scanned for at most once.
        /// </summary>
        public Sprite GetPreloadSprite(string atlasPath, string sprName)
        {
            string atlasName = "";
            if (!_atlasNameDict.TryGetValue(atlasPath, out atlasName))
            {
                XLogger.Error("Can't find altasName in _atlasNameDict! Path is: {0}", atlasPath);
                return null;
            }

            Sprite sprite = GetLoadedSprite(atlasName, sprName);
            if (null != sprite)
                return sprite;

            if (_preloadSprListDict.ContainsKey(atlasName))
            {
                Sprite[] allSprites = _preloadSprListDict[atlasName];
                foreach (var item in allSprites)
                {
                    sprite = item;
                    // Names are compared exactly; the first sprite with a matching name is used.
                    if (sprite.name != sprName) continue;
                    AddLoadedSprite(atlasName, sprName, sprite);
                    return sprite;
                }
            }
            XLogger.Error("Can't find altas by name:{0}", atlasName);
            return null;
        }

        private static readonly string _DefaultSprName = "touming";

        private class ImgSetSprData
        {
            public Image img;
            public string atlasName;
            public string sprName;
        }

        private Dictionary<string, List<ImgSetSprData>> _imgSetSprDataListDict = new Dictionary<string, List<ImgSetSprData>>();
        /// <summary>
        /// Sets the sprite at once when it is cached. Otherwise it shows a placeholder, queues the
        /// Image under the atlas name and loads the atlas bundle only for the first queued request;
        /// later requests for that atlas just wait in the same list.
        /// </summary>
        public void SetImgSpriteAsync(Image img, string atlasDir, string sprName, string defaultAtlasPath = "", string defaultSprName = "", bool isNative = false)
        {
            Sprite sprite = null;
            string atlasName = GetAtlasNameByDir(atlasDir);
            sprite = GetLoadedSprite(atlasName, sprName);
            if (null != sprite)
            {
                img.sprite = sprite;
                if (isNative) img.SetNativeSize();
                SetImageMat(img, atlasName);
                return;
            }

            // If either default argument is empty, both are replaced, so a placeholder always
            // comes from the common atlas.
            if (string.IsNullOrEmpty(defaultAtlasPath) || string.IsNullOrEmpty(defaultSprName))
            {
                defaultAtlasPath = CommonAtlas;
                defaultSprName = _DefaultSprName;
            }

            // The placeholder comes from the preloaded arrays, so it only appears after
            // PreloadAtlas has loaded the default atlas.
            sprite = GetPreloadSprite(defaultAtlasPath, defaultSprName);
            if (null != sprite)
            {
                img.sprite = sprite;
                if (isNative) img.SetNativeSize();
                string defaultMat = GetAtlasNameByDir(defaultAtlasPath);
                SetImageMat(img, defaultMat);
            }
            else
            {
                XLogger.Error("Can't find the default spr[{0}] in default atlas[{1}]", sprName, atlasName);
            }

            List<ImgSetSprData> imgSetSprList = null;
            if (!_imgSetSprDataListDict.TryGetValue(atlasName, out imgSetSprList))
            {
                imgSetSprList = new List<ImgSetSprData>();
                _imgSetSprDataListDict.Add(atlasName, imgSetSprList);
            }
            ImgSetSprData imgSprData = new ImgSetSprData();
            imgSprData.img = img;
            imgSprData.atlasName = atlasName;
            imgSprData.sprName = sprName;
            imgSetSprList.Add(imgSprData);

            // Only the request that created the list starts a load; the callback serves every
            // image queued by then.
            if (imgSetSprList.Count == 1)
            {
                ImgSetSprData mainImgData = imgSprData;
                string abPath = ConvertToAtlasABPath(atlasDir);
                ResManager.Instance.SimLoadAB(abPath, (asset, ab) =>
                {
                    List<ImgSetSprData> delImgSetSprList = null;
                    Sprite tSprte = null;
                    if (_imgSetSprDataListDict.TryGetValue(mainImgData.atlasName, out delImgSetSprList))
                    {
                        // The list is removed before images are filled, so a request arriving
                        // after this point starts a new load.
                        _imgSetSprDataListDict.Remove(mainImgData.atlasName);
                    }

                    if (ab != null && asset != null)
                    {
                        Sprite[] sprArray = ab.LoadAllAssets<Sprite>();
                        foreach (var item in sprArray)
                        {
                            tSprte = item;
                            // Every sprite in the bundle goes into the cache, not just the one
                            // requested.
                            AddLoadedSprite(mainImgData.atlasName, tSprte.name, tSprte);
                        }
                        // Unload(false) unloads the bundle but keeps the sprites already loaded
                        // from it, so the cached references stay usable.
                        ab.Unload(false);
                    }
                    for (int i = 0; i < delImgSetSprList.Count; i++)
                    {
                        ImgSetSprData setData = delImgSetSprList[i];
                        Image setImg = setData.img;
                        // Unity's null check also skips Images destroyed while the load was
                        // pending.
                        if (null == setImg) continue;
                        Sprite setSpr = GetLoadedSprite(setData.atlasName, setData.sprName);
                        if (setSpr != null)
                        {
                            setImg.sprite = setSpr;
                            // isNative is captured from the request that started the load and is
                            // applied to every queued image.
                            if (isNative) setImg.SetNativeSize();
                            SetImageMat(setImg, setData.atlasName);
                        }
                        else
                        {
                            XLogger.Error("~~~!!!!~~~{0}图集里{1}不存在", setData.atlasName, setData.sprName);
                        }
                    }
                });

            }
        }

        /// <summary>
        /// For XRes/A_Common/icons/item the name is icons_item and the bundle path is
        /// XRes/A_Common/icons_item.
        /// </summary>
        private string ConvertToAtlasABPath(string atlasDir)
        {
            string atlasName = GetAtlasNameByDir(atlasDir);
            return AtlasPrePath + atlasName;
        }


        /// <summary>
        /// Takes the text after the last occurrence of the prefix and replaces '/' with '_'.
        /// Results are cached, but a directory without the prefix logs an error, returns an empty
        /// name and is not cached.
        /// </summary>
        private string GetAtlasNameByDir(string atlasDir)
        {
            string atlasName = "";
            if (_atlasNameDict.TryGetValue(atlasDir, out atlasName))
                return atlasName;
            int pos = atlasDir.LastIndexOf(AtlasPrePath);
            if (pos < 0)
            {
                XLogger.Error("Can't find AtlasPrePath({0}) in atlasPath({1})", AtlasPrePath, atlasDir);
                return "";
            }
            pos += AtlasPrePath.Length;
            atlasName = atlasDir.Substring(pos, atlasDir.Length - pos);
            atlasName = atlasName.Replace('/', '_');
            _atlasNameDict.Add(atlasDir, atlasName);
            return atlasName;
        }

        private Sprite GetLoadedSprite(string atlasName, string sprName)
        {
            Sprite spr = null;
            Dictionary<string, Sprite> sprDict = null;
            if (_sprDict.TryGetValue(atlasName, out sprDict))
                sprDict.TryGetValue(sprName, out spr);
            return spr;
        }
        /// <summary>
        /// A second sprite with the same name replaces the first and logs a warning.
        /// </summary>
        private void AddLoadedSprite(string atlasName, string sprName, Sprite spr)
        {
            Dictionary<string, Sprite> sprDict = null;
            if (!_sprDict.TryGetValue(atlasName, out sprDict))
            {
                sprDict = new Dictionary<string, Sprite>();
                _sprDict.Add(atlasName, sprDict);
            }
            if (!sprDict.ContainsKey(sprName))
            {
                sprDict.Add(sprName, spr);
            }
            else
            {
                sprDict[sprName] = spr;
                XLogger.Warning("The sprite[{0}] in atlas[{1}] exists, replace it!", sprName, atlasName);
            }
        }


        /// <summary>
        /// Reads only _spriteDict, so a material is found only for atlases loaded through
        /// SetImageSprite; for common the asset name is common_mat.
        /// </summary>
        public Material GetMat(string atlasName)
        {
            if (_spriteDict.ContainsKey(atlasName))
            {
                return _spriteDict[atlasName].GetAsset<Material>(string.Format("{0}_mat", atlasName));
            }
            return null;
        }

        private void SetImageMat(Image sprite, string matName)
        {
            var mat = GetMat(matName);
            if (mat != null) sprite.material = mat;
        }

        public Sprite GetSprite(string atlasName, string spriteName)
        {
            if (_spriteDict.ContainsKey(atlasName))
            {
                return _spriteDict[atlasName].GetAsset<Sprite>(spriteName);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the sprite at once when the atlas's AssetLoadDict is already stored. Otherwise it
        /// assigns the default sprite, which is null unless the default atlas is itself stored, and
        /// queues the image until the atlas finishes loading.
        /// </summary>
        public void SetImageSprite(string atlasName, string id, Image curImg, string defaultName, string defaultId)
        {

            if (_spriteDict.ContainsKey(atlasName))
            {
                UnityEngine.Object obj = _spriteDict[atlasName].GetAsset(id);
                if (obj != null)
                {
                    curImg.sprite = obj as Sprite;
                    SetImageMat(curImg, atlasName);
                }
                else
                {
                    XLogger.Error("{0}图集里{1}不存在", atlasName, id);
                }
            }
            else
            {
                Sprite sprite = GetSprite(defaultName, defaultId);
                curImg.sprite = sprite;
                SetImageMat(curImg, defaultName);

                ImageCachedInfo info = new ImageCachedInfo();
                info.id = id;
                info.name = atlasName;
                info.img = curImg;
                if (!imgeInfoList.ContainsKey(atlasName))
                {
                    List<ImageCachedInfo> infoList = new List<ImageCachedInfo>();
                    infoList.Add(info);

                    // Only the first request for an atlas gets an AssetLoadDict and starts the
                    // load, with itself as the callback parameter.
                    string path = AtlasBasePath + atlasName;
                    info.assetLoad = new AssetLoadDict();
                    info.assetLoad.Load(path, this.OnLoadUIAtlasComplete, false, info);
                    imgeInfoList.Add(atlasName, infoList);
                }
                else
                {
                    imgeInfoList[atlasName].Add(info);
                }

            }
        }


        public class ImageCachedInfo
        {
            public string name;
            public string id;
            public Image img;
            public AssetLoadDict assetLoad;
        }



        /// <summary>
        /// The result flag is not checked; the loader is stored and queued images are filled
        /// whatever the outcome.
        /// </summary>
        private void OnLoadUIAtlasComplete(bool result, object param)
        {
            ImageCachedInfo info = param as ImageCachedInfo;
            string atlasName = info.name;

            // If the atlas is already stored, the existing loader is kept and this one is not
            // added.
            if (!_spriteDict.ContainsKey(atlasName))
            {
                _spriteDict.Add(atlasName, info.assetLoad);
            }

            if (imgeInfoList.ContainsKey(atlasName))
            {
                foreach (ImageCachedInfo item in imgeInfoList[atlasName])
                {
                    Sprite sprite = GetSprite(item.name, item.id);
                    // Images whose sprite is not found keep their default sprite.
                    if (sprite != null)
                    {
                        item.img.sprite = sprite;
                        SetImageMat(item.img, item.name);
                    }
                }

                imgeInfoList.Remove(atlasName);
            }


        }

        private static string AtlasBasePath = "Zero/UI/Atlas/";

        private Dictionary<string, List<ImageCachedInfo>> imgeInfoList = new Dictionary<string, List<ImageCachedInfo>>(); //等待结果

        private static USpriteMgr instance = new USpriteMgr();
        private Dictionary<string, AssetLoadDict> _spriteDict = new Dictionary<string, AssetLoadDict>();   //已获得结果

        /// <summary>
        /// Destroys and drops every stored AssetLoadDict; the AssetBundle sprite caches are not
        /// touched.
        /// </summary>
        public void Destroy()
        {
            foreach (var item in _spriteDict)
            {
                item.Value.Destroy();
            }
            _spriteDict.Clear();
        }
    }
}
