using UnityEngine;
using DG.Tweening;
using System;
using System.IO;
using System.Text;
using Zero.Game.Consts;
using Zero.UI;
using Core.Utils;
using Base.Public;
using Zero.ZeroEngine.Base;
using Plugins;
using Plugins.Utils;
using Zero.ZeroEngine.Game;
using UnityEngine.UI;
using Base.Net;
using Game;
using MELRAVO.Game.Control;
#if UNITY_IOS
#endif
using System.Security.Cryptography;

using Game.UpdateSys;
using Game.DataManager;
using MELRAVO.Game.Res;
using MELRAVO.Game.Map;
using MELRAVO.Game.Utils;

using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using Game.DeviceDep.Java;
using Game.Manager;
using LuaInterface;
using Object = UnityEngine.Object;

#if UNITY_ANDROID
using GCloud.Voice;
#endif

public partial class UMain : MonoBehaviour
{
    public static GameObject MainObject;
    private GameObject scenePanel;
    private Launch _launch;
    private GameObject _uiViewLayerGO;
    private Coroutine _changeTipsCor;

    private bool _luaPrepare = false;

    short startTask = 0;

    public GUIStyle style;

    //总的关键资源数
    private int _critResCount = 2;
    //已经处理了的关键资源数
    private int _critResHandledNum = 0;

    void Awake()
    {
        // The pools add their components by type name from Global.assembly (set here as BGEditorDriver does).
        Global.assembly = System.Reflection.Assembly.Load("Assembly-CSharp");
        GameGlobal.mainCamera = Camera.main;
        GameGlobal.uiCamera = GameObject.Find("URoot/UICamera").GetComponent<Camera>();
        GameGlobal.uiCanvas = GameObject.Find("URoot/Canvas").GetComponent<Canvas>();
        GameGlobal.uiCanvasRT = GameGlobal.uiCanvas.GetComponent<RectTransform>();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        LuaScriptMgr.TotalDestroy();

        Caching.CleanCache();

        HandleDevConfigs();

        if (!DevConfigMgr.instance.hasLogLevel)
        {
            XLogger.currentLogLevels = LogLevel.WARNING | LogLevel.ERROR | LogLevel.EXCEPT | LogLevel.CRITICAL;
        }
        else
        {
            XLogger.currentLogLevels = (LogLevel)DevConfigMgr.instance.logLevel;
        }

        XLogger.Warning("@@@@@@ 【版本信息：{9}, {10}】检查游戏关键选项：GAME_PUBLISH: {0}, LOAD_ASSETBUNDLE: {1}, UPDATE_NOT_CDN: {2}, UPDATE_CDN: {3}, UrlList.GetVerPathName(): {4}, UNITY_EDITOR: {5}, GAME_DEBUG: {6}, GAME_LIVE: {7}, MIX_FLAG: {8}",
            GameDefine.GAME_PUBLISH, GameDefine.LOAD_ASSETBUNDLE, GameDefine.UPDATE_NOT_CDN, GameDefine.UPDATE_CDN, UrlList.GetVerPathName(),
            GameDefine.UNITY_EDITOR, GameDefine.GAME_DEBUG, GameDefine.GAME_LIVE, Global.MIX_FLAG, SDKProxy.instance.getVersionName(), SDKProxy.instance.getVersionCode());
    }

    private string state = "idle";
    public void DoLog(string log)
    {
    }

    public void DoCall(string cmd)
    {
        int index = cmd.IndexOf("\n");
        string function = cmd.Substring(0, index);
        string value = cmd.Substring(index + 1);
        Encoding encoding = Encoding.UTF8;
        byte[] a = encoding.GetBytes(value);
        UnityInter.Instance.Call(function, a);
    }

    public void DoPlatformCall(string cmd)
    {
        state = cmd;
    }

    //处理各种内测开关
    private void HandleDevConfigs()
    {
        DevConfigMgr.instance.ReadDevConfigFile();

        if(DevConfigMgr.instance.isShowLogWin)
        {
            this.gameObject.AddComponent<TestConsole>();
        }

        if(DevConfigMgr.instance.isShowFPS)
        {
            this.gameObject.AddComponent<MELRAVO.Game.Utils.FPS>();
        }
    }

    void Start()
    {
        MainObject = this.gameObject;

        _uiViewLayerGO = GameObject.Find("URoot/Canvas/LowLayer");

        StartCoroutine(HandleGameStart());

        Startlogger();
    }

    //游戏启动时
    IEnumerator  HandleGameStart()
    {
#if UNITY_ANDROID
        DeviceDepConfigMgr.instance.ApplyAllConfigs();
#endif

        if ( _launch == null )
        {
            _launch = new Launch();
            _launch.NetStart();
        }

        yield return StartCoroutine(InitGameVersionMgr());

        yield return StartCoroutine(HandleFirstLoadViewShow());

    }

    //解压Game的资源版本文件（从apk中）
    IEnumerator HandleExtractGameVerFileFromApk()
    {
        //--------将本地的Game资源版本文件（在apk中）拷贝到手机的持久化路径上--------

        string localGameVerFilePath = string.Format("{0}/{1}", FileUtils.resRoot, DriverCommPaths.GameVersionFilePath_local);
        if (!FileUtils.IsFileExists(localGameVerFilePath))
        {
            string gameVerFilePath = DriverCommPaths.GameVersionFilePath;
            XLogger.Warning("本地持久化路径上找不到Game资源版本文件（{0}），准备从apk（{1}）中提取", localGameVerFilePath, gameVerFilePath);
            SimpleLoader.OnLoaded onLoaded = (Object obj, WWW www) =>
            {
                XLogger.Info("本地持久化路径无GameVersionFile，已从apk中提取成功");
                TextAsset textAsset = obj as TextAsset;

                FileUtils.CreateBinFile(localGameVerFilePath, textAsset.bytes);
            };
            SimpleLoader.OnLoadFailed onLoadFailed = (string msg) =>
            {
                XLogger.Error("游戏包中不存在GameVersion文件，url：{0}", gameVerFilePath);
            };
            yield return StartCoroutine(SimpleLoader.instance.Load(gameVerFilePath, onLoaded, onLoadFailed, null, false));
        }
    }

    IEnumerator InitGameVersionMgr()
    {
        yield return StartCoroutine(HandleExtractGameVerFileFromApk());

        //初始化游戏版本管理器
        GameVersionMgr.instance.isCheckVersion = Global.isCheckUpdate;
        yield return StartCoroutine(GameVersionMgr.instance.Init());
        //从ResVersion中获取各模块资源版本
        ResManager.Instance.resVersion.SetInfo(GameVersionMgr.instance.serverResVerDict);

        yield return true;
    }

    IEnumerator HandleFirstLoadViewShow()
    {
        //加载字体文件
        ResManager.Instance.SimLoadAB(GameCommPaths.FontFilePath, OnFontLoaded);
        yield return null;
    }

    private void OnFontLoaded(Object asset)
    {
        XLogger.Assert(asset, "OnFontLoaded asset is null");

        AssetBundle ab = asset as AssetBundle;
        GameGlobal.font = ab.GetMainAsset() as Font;

        //加载首屏图
        ResManager.Instance.SimLoadAB(GameCommPaths.FirstLoadViewFilePath, OnFirstLoadViewLoaded);
    }

    private void OnFirstLoadViewLoaded(Object asset)
    {
        XLogger.Assert(asset, "OnFirstLoadViewLoaded asset is null");

        AssetBundle ab = asset as AssetBundle;

        GameObject go = GameObject.Instantiate( ab.GetMainAsset() as GameObject );
        ab.Unload(false);

        go.transform.SetParent(_uiViewLayerGO.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        RectTransform rt = go.GetComponent<RectTransform>();
        rt.sizeDelta = Vector2.zero;

        FirstLoadView.instance.Init(go);

        ApmSimpleLogger.Error(20002, "游戏初始化（结束点）");

        StartCoroutine(StartLoading());
    }

    IEnumerator StartLoading()
    {
        yield return StartCoroutine(ExportRawDir());

        yield return StartCoroutine(UpdateGameReses());

        yield return StartCoroutine(OnGameResesUpdated());

        yield return true;
    }

    //导出raw目录下的文件（这些文件不行进行加载、版本管理和更新）
    IEnumerator ExportRawDir()
    {
        string rawDirPath = string.Format("{0}/{1}", FileUtils.resRoot, GameCommPaths.RawDirPath);
        bool isRawPathExists = Directory.Exists(rawDirPath);
        if (!isRawPathExists)
        {
            XLogger.Warning("The raw directory is not existing: {0}", rawDirPath);
        }

        //自动化工具版本号变化，立马重新导出，解决无法更新问题。
        if (Global.isVersionNameUpdated || !isRawPathExists)
        {
            List<string> filePathList = null;
            yield return StartCoroutine(SimpleLoader.instance.Load(GameCommPaths.RawDirFileListPath, (UnityEngine.Object obj, WWW www) => {
                AssetBundle ab = www.assetBundle;
                TextAsset t = ab.GetMainAsset() as TextAsset;
                filePathList = (List<string>)SerializerUtils.binaryDerialize(t.bytes);

            }, (string msg) => {
                XLogger.Error("@@@@@@ Load raw resources filelist failed!");
            }, null, false));
            
            if (null != filePathList && filePathList.Count > 0)
            {
                for (int i = 0; i < filePathList.Count; i++)
                {
                    string filePath = filePathList[i];
                    yield return StartCoroutine(SimpleLoader.instance.Load(filePath, (UnityEngine.Object obj, WWW www) => {

                        if (FileUtils.CreateBinFile( string.Format("{0}/{1}",FileUtils.resRoot,filePath), www.bytes))
                        {
                            XLogger.Info("@@@@@@ Export raw res suc: {0}", filePath);
                        }
                        else
                        {
                            XLogger.Error("@@@@@@ Export raw resource failed: {0}, because CreateBinFile() failed.", filePath);
                        }

                    }, (string msg) => {
                        XLogger.Error("@@@@@@ Export raw resource failed: {0}, msg: {1}", filePath, msg);
                    }, null, true));
                }
            }
            
            if (null != filePathList)
            {
                XLogger.Warning("Raw dir exports finished, count: {0}", filePathList.Count);
            }
        }

        yield return true;
    }

    IEnumerator ReallyGameUpdateReses()
    {
        GameGlobal.ResetAboutUpdateInfo();

        //资源更新进度事件回调
        System.Action<string> onUpdateProgress = null;

        //---0）先处理包的更新
        List<GameUpdatePkgVerEntry> pkgList = null;
        int pkgListSize = 0;
        int pkgTotalSize = 0;
        GameVersionMgr.instance.CollectUpdatePkgs(out pkgList, out pkgListSize, out pkgTotalSize);

        int pkgDownloadedSize = pkgTotalSize - pkgListSize;//已经下载过的资源大小（含下载不成功，下载后Hash不准确的）
        if (pkgList.Count > 0 && !GameGlobal.hasUpdate)
        {
            GameGlobal.hasUpdate = true;//发现了有包要下载
        }

        float pkgUpdateProgPercent = 0, singleFilesUpdateProgPercent = 0;//msg中的进度条比例
        if (pkgListSize > 0)
        {
            pkgUpdateProgPercent = 0.8f;
            singleFilesUpdateProgPercent = 0.2f;
        }
        else
        {
            pkgUpdateProgPercent = 0.0f;
            singleFilesUpdateProgPercent = 1.0f;
        }

        float pkgUpdatedProg = pkgTotalSize > 0 ? (float)pkgDownloadedSize / pkgTotalSize : 0;
        float singleFilesUpdatedProg = 0;

        onUpdateProgress = (string extraProgressText) =>
        {
            float noproblem_prog = pkgUpdatedProg * pkgUpdateProgPercent + singleFilesUpdatedProg * singleFilesUpdateProgPercent;
            FirstLoadView.instance.SetGameUpdateProgress(noproblem_prog, extraProgressText);
        };

        for (int i = 0; i < pkgList.Count; i++)
        {
            GameUpdatePkgVerEntry pkgEntry = pkgList[i];
            float curPkgProg = pkgUpdatedProg;//当前包的开始进度

            yield return StartCoroutine(GameUpdater.instance.DownloadPkgAndUpdate(pkgEntry.filePath, (string pkgFilePath) =>
            {//下载包成功回调
                pkgDownloadedSize += pkgEntry.byteSize;
                //更新进度回调
                string extraMsg = string.Format("正在更新,更新包：{0}/{1}KB", Mathf.Floor(pkgDownloadedSize / 1024), Mathf.Ceil(pkgTotalSize / 1024));
                pkgUpdatedProg = curPkgProg + (float)pkgEntry.byteSize / pkgTotalSize;

                onUpdateProgress(extraMsg);

            }, null, (float totalProg, float downloadProg) =>
            {//包下载进度回调
                string extraMsg = string.Format("正在更新,更新包：{0}/{1}KB", Mathf.Floor((pkgDownloadedSize + pkgEntry.byteSize * downloadProg) / 1024), Mathf.Ceil(pkgTotalSize / 1024));
                pkgUpdatedProg = curPkgProg + (float)pkgEntry.byteSize / pkgTotalSize * totalProg;

                onUpdateProgress(extraMsg);
            })); 
        }  // end for

        //
        //---1）开始更新下载代码所需的遗漏的小文件
        //

        int updateTotalByteSize = 0;
        List<GameResVerEntry> filePathList = null;
        GameVersionMgr.instance.CollectNeedToUpdateGameReses(out filePathList, out updateTotalByteSize);

        if (updateTotalByteSize > 0 && !GameGlobal.hasUpdate)
        {
            GameGlobal.hasUpdate = true;//发现了有一般资源要下载
        }

        //----这阶段需要下载资源，开始执行资源的热更新
        if (GameGlobal.hasUpdate) ApmSimpleLogger.Error(20005, "加载新资源（如果有的话）（开始点）");


        float updatedByteSize = 0;//已更新的总字节数
        for (int i = 0; i < filePathList.Count; i++)
        {
            GameResVerEntry resEntry = filePathList[i];
            int fileByteSize = resEntry.byteSize;
            System.Action<WWW> onDownloadOne = (WWW www) => 
            {//下载文件成功回调
                float curBytesNum = www.bytes.Length;
                if (fileByteSize != curBytesNum)
                {
                    XLogger.Warning("下载的文件与版本信息中的文件大小不一致：filePath：{0}，下载大小：{1}，版本信息中的大小：{2}", resEntry.filePath, curBytesNum, fileByteSize);
                }

                updatedByteSize += fileByteSize;
                singleFilesUpdatedProg = updatedByteSize / updateTotalByteSize;
                string msg = string.Format("正在更新，文件数：{0}/{1}，大小：{2}/{3}KB ({4:F2}%)", i + 1, filePathList.Count, Mathf.Floor(updatedByteSize / 1024f), Mathf.Ceil(updateTotalByteSize / 1024), (updatedByteSize * 100f / updateTotalByteSize));
                onUpdateProgress?.Invoke(msg);
            };
            System.Action<float> onDownloadOneProg = (float curFileProgress) => {
                float curBytesNum = updatedByteSize + fileByteSize * curFileProgress;

                string msg = string.Format("正在更新，文件数：{0}/{1}，大小：{2}/{3}KB ({4:F2}%)", i, filePathList.Count, Mathf.Floor(curBytesNum / 1024f), Mathf.Ceil(updateTotalByteSize / 1024), (curBytesNum * 100) / updateTotalByteSize);
                singleFilesUpdatedProg = curBytesNum / updateTotalByteSize;

                onUpdateProgress?.Invoke(msg);
            };

            System.Action<string,string> onDownloadOneFailed = (string realUrl, string errorMsg) => {
                string info = string.Format("资源更新失败，realUrl: {0}, errorMsg: {1}", realUrl, errorMsg);
                XLogger.Error(info);
                if (GameGlobal.isAllSuccessful)
                {
                    GameGlobal.isAllSuccessful = false;
                }
                GameGlobal.downloadFailedInfoList.Add(info);
            };

            yield return StartCoroutine(GameUpdater.instance.UpdateFile(resEntry.filePath, onDownloadOne, onDownloadOneFailed, onDownloadOneProg));
        }

        singleFilesUpdatedProg = 1;
        onUpdateProgress.Invoke("完毕");

        //更新资源中的Game的主版本号
        GameVersionMgr.instance.UpdateMajorVersion();
        if (GameGlobal.hasUpdate)
        {
            ApmSimpleLogger.Error(20006, "加载新资源（如果有的话）（结束点）");
        }

        if (!GameGlobal.isAllSuccessful)
        {
            ApmSimpleLogger.Error(20007, string.Format("加载新资源失败并且准备进入大厅（开始点）\n加载失败的相关信息：\n{0}", GameGlobal.GetUpdateResultStr()));
        }
    }

    IEnumerator UpdateGameReses()
    {
        XLogger.Warning("Driver InReview " + Driver.InReview);
        FirstLoadView.instance.SetStatus(GameLoadViewStatus.GameUpdate);

        //如果是ios审核状态就跳过资源更新
        if (!Driver.InReview)
        {
            ApmSimpleLogger.Error(20003, "检查是否有新资源（开始点）");

            List<GameUpdatePkgVerEntry> pkgList = null;
            int pkgListSize = 0;
            int pkgTotalSize = 0;
            GameVersionMgr.instance.CollectUpdatePkgs(out pkgList, out pkgListSize, out pkgTotalSize);

            int updateTotalByteSize = 0;
            List<GameResVerEntry> filePathList = null;
            GameVersionMgr.instance.CollectNeedToUpdateGameReses(out filePathList, out updateTotalByteSize);

            ApmSimpleLogger.Error(20004, "检查是否有新资源（结束点）");

            //更新量超过3MB时先提示
            float MbSize = (pkgTotalSize + updateTotalByteSize) / 1024f / 1024f;
            if (MbSize > 3f)
            {
                yield return StartCoroutine(FirstLoadView.instance.ShowNoticePanel(MbSize));
            }

            yield return StartCoroutine(ReallyGameUpdateReses());
        }

        yield return true;
    }

    IEnumerator SwitchLoadingTips()
    {
        while (true)
        {
            if (!GameLoadingView.instance.isShowNotice())
                break;

            GameLoadingView.instance.SetNotice( LoadingTipsMgr.instance.GetRandomTips() );
            yield return new WaitForSeconds(15);
        }
        _changeTipsCor = null;
        yield return true;
    }

    IEnumerator OnGameResesUpdated()
    {
        FirstLoadView.instance.SetStatus(GameLoadViewStatus.GameResInit);
        FirstLoadView.instance.SetTaskProgresses(new GameResInitTaskType[2] 
        { GameResInitTaskType.GameRes, GameResInitTaskType.GameInit }, new float[] { 0.9f, 0.1f });

        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameRes, 0.0f);

        //加载着色器
        LoadShader();

        GlobalResMgr.Instance.GenGlobalResConfig(LoadUIAtlasFromSpritePacker);

        yield return true;
    }

    //加载着色器
    private void LoadShader()
    {
        ResManager.Instance.SimLoadAB(GameCommPaths.ShaderFilePath, OnShaderLoaded);
    }

    private void OnShaderLoaded(UnityEngine.Object asset = null, AssetBundle ab = null)
    {
        ShaderManager.Instance.Init(ab);
    }

    //加载UI图集///
    private void LoadUIAtlasFromSpritePacker()
    {
        ResManager.Instance.SimLoadAB(GameCommPaths.UIAtlasFromSpritePackerFilePath, OnUIAtlasFromSpritePackerLoaded);
    }

    private void OnUIAtlasFromSpritePackerLoaded(Object asset = null, AssetBundle ab = null)
    {
        GameGlobal.commonAB = ab;
        USpriteMgr.Instance.PreloadAtlas(OnAtlasLoaded);
    }

    private void OnAtlasLoaded(bool result)
    {
        if (result)
        {
            XLogger.Info("加载公共图集成功");
        }
        else
        {
            XLogger.Error("加载公共图集失败");
        }

        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameRes, 0.4f);

        //加载lua文件
        LuaFileManager.Instance.Init(OnLuaLoadHandler);
    }


    private void OnLuaLoadHandler(bool result, object param)
    {
        if (!result)
        {
            XLogger.Error("加载lua文件失败（由prefab生成的Assetbundle）");
            return;
        }

        XLogger.Info("加载lua文件成功");


        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameRes, 0.5f);

        //预加载资源
        MELRAVO.Game.PreloadReses.Instance.Preload(OnResPreloaded);
    }

    private void OnResPreloaded()
    {
        XLogger.Info("预加载资源完毕");

        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameRes, 0.65f);

        //加载场景中相关的UI图集///
        ElementAtlasesMgr.Instance.LoadAtlases(OnElementAtlasesLoaded);
    }

    private void OnElementAtlasesLoaded()
    {
        XLogger.Info("场景元素相关的图集加载完毕");

        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameRes, 0.8f);

        StartCoroutine(LoadCritReses());
    }

    IEnumerator LoadCritReses()
    {
        //加入一些必要实例及脚本组件
        initMustScript();

        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameRes, 0.9f);

        LuaScriptMgr.Instance.Start();
        _luaPrepare = true;

        //从lua取一些数据
        LoadConfigsFromLua();


        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameRes, 1.0f);

        yield return StartCoroutine(InitGame());
    }

    private void LoadConfigsFromLua()
    {
        LuaTable table = null;
        double[] resultParams = null;

        //1）从lua中设定socket其超时时长
        table = LuaScriptMgr.Instance.CallLuaFunction("FormulaMgr.GetNetSocketParams")[0] as LuaTable;
        resultParams = table.ToArray<double>();
        if (resultParams.Length > 0)
        {
            AppNet.gameNet.tcpSendTimeout = (int)resultParams[0];
            AppNet.gameNet.tcpRecvTimeout = (int)resultParams[1];
            AppNet.gameNet.socketConnectTimeout = (int)resultParams[2];
            AppNet.gameNet.dnsResolveTimeout = (int)resultParams[3];
        }

        //2）渐变值管理器
        table = LuaScriptMgr.Instance.CallLuaFunction("FormulaMgr.GetSmoothDTMgrParams")[0] as LuaTable;
        resultParams = table.ToArray<double>();
        if (resultParams.Length > 0)
        {
            int enabled = (int)resultParams[0];
            if (1 == enabled)
            {
                MELRAVO.Game.Utils.SmoothDTMgr.instance.Init();
                MELRAVO.Game.Utils.SmoothDTMgr.instance.sampleTimes = (int)resultParams[1];
                MELRAVO.Game.Utils.SmoothDTMgr.instance.sampleListLenRatio = (int)resultParams[2];
            }
        }
    }
    
    void InitWatchGameCamera()
    {
        XLogger.Warning("InitWatchGameCamera->GameDefine.GAME_LIVE:{0}", GameDefine.GAME_LIVE);
        GameObject c = new GameObject("Watch Camera");
        Camera cam = c.AddComponent<Camera>();
        cam.transform.localPosition = new Vector3(46, 0, 49);
        cam.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
        cam.clearFlags = CameraClearFlags.Depth;
        cam.cullingMask = 1 << LayerMask.NameToLayer(LayerType.LAYER_DEFAULT)
            | 1 << LayerMask.NameToLayer(LayerType.LAYER_MAINROLE)
            | 1 << LayerMask.NameToLayer(LayerType.Layer_Grass)
            | 1 << LayerMask.NameToLayer(LayerType.Layer_Food)
            | 1 << LayerMask.NameToLayer(LayerType.LAYER_T4M)
            | 1 << LayerMask.NameToLayer(LayerType.Layer_Bubble);
        cam.orthographic = true;
        cam.orthographicSize = 45 * 1.8f;
        cam.nearClipPlane = -100;
        cam.farClipPlane = 100;
        RenderTexture texture = new RenderTexture(500, 500, 16, RenderTextureFormat.ARGB32);
        texture.name = "TestRenderTexture";
        texture.Create();
        cam.targetTexture = texture;
    }

    private void OnOneCritResHandled(string filePath)
    {
        _critResHandledNum += 1;
        if (_critResHandledNum >= _critResCount)
        {
            //所有关键资源都处理完了
            EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameLoadingTaskType.GameCritRes, 0.5f);

            StartCoroutine(InitGame());
        }
    }
    
    //暂时不处理关键资源的加载进度
    private void OnCritResLoadProgress(float progress, System.Object param)
    {
    }

    IEnumerator InitGame()
    {
        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameInit, 0.0f);

        Lang.Init("zh_cn");

        bool bSdkLog = DevConfigMgr.instance.isOpenSDKLog;
        if (GameDefine.VER_TRUNK || GameDefine.VER_HOTUPDATE)
        {
            bSdkLog = true;//是否打开sdk log
        }
        SDKProxy.instance.initSdkLog("log_sdk.txt",bSdkLog);

        if (bSdkLog)
        {
            SDKProxy.instance.setSdkLog("SDK LOG 初始化完成");
        }

        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameInit, 0.5f);

        //初始化常用管理器
        yield return StartCoroutine(initManager());

        //关键脚本加载完成标识
        startTask++;

        SDKProxy.instance.login();

        MainPlayerInput.Instance.Init();

        MainPlayerInput.Instance.enabled = false;

        ClearSpeechFile();

        EventDispatcher.TriggerEvent(GameLoadingEvent.TaskProgUpdated, GameResInitTaskType.GameInit, 1.0f);

        yield return true;
    }

    private void ClearSpeechFile()
    {
        string path;
        if (GameDefine.UNITY_IOS)
        {
            //（iOS版本出现语音格式不能转换问题）：（解决方法）游戏启动的时候，清理掉录音的缓存文件记录文件，这样每次录音的文件路径都是新的
            path = Application.temporaryCachePath + "/audio";
            Zero.Utils.LuaUtils.DeleteDirectory(path, true);
        }
        else
        {
            path = Application.persistentDataPath + "/audio";
            if (!Directory.Exists(path))
                return;
            string[] files = Directory.GetFiles(path);
            for (int index = 0; index < files.Length; index++)
            {
                files[index].Replace("\\", "/");
                File.Delete(files[index]);
            }
        }
    }

    private void initMustScript()
    {
        GameObject mainCamera = Camera.main.gameObject;

        GameObject camFollowObj = new GameObject("camFollowObj");
        GameObject hero_followObject = new GameObject("hero_followObject");
        GameObject preInitObjectRoot =new GameObject("preInitObjectRoot");

        SoundFxManager.instance.AudioListenerObj = mainCamera;
        SoundFxManager.instance.AudioListenerObj.AddComponent<AudioListener>();

        FoodMgr.Instance.Init();
        GrassMgr.Instance.Init();
        FoodObjectPool.Instance.Init();
        GrassObjectPool.Instance.Init();

        //预载入草和贴地食物
        GrassObjectPool.Instance.AddPreInitGrass(36);
        StartCoroutine(FoodObjectPool.Instance.AddPreInitRandomFood(200));
    }

    public void initApp()
    {
        OnAppInited();
    }

    /// <summary>
    /// 应用初始化完成事件
    /// </summary>
    void OnAppInited()
    {
        CheckAppIsInited();
    }

    //检测应用是否初始化完成，完成则清除资源等处理
    void CheckAppIsInited()
    {
        if (--startTask <= 0)
        {
            LuaScriptMgr.Instance.CallLuaFunction("GameCourse.OnAppInited");
            DriverDispose();
        }
    }

    void DriverDispose()
    {
        DriverLoadView.instance.Dispose();
        DriverLoadingBG.instance.Dispose();

        GameObject obj = GameObject.Find("UDriverRoot");
        if (obj)
            GameObject.Destroy(obj);

        GameObject c = GameObject.Find("DriverUICamera");
        if (c)
            GameObject.Destroy(c);
    }

    private void TestOnLoaded(LoadResult res)
    {
        ResItem item = res.item;
        GameObject obj = null;
        if (item != null)
        {
            obj = GameObject.Instantiate(item.res) as GameObject;
            GameObject.DestroyImmediate(obj);
            obj = null;
            item.ReleaseRef();
            ResManager prm = ResManager.Instance;
            prm.Clearup();
        }
    }

    void Update()
    {
        //0）先进行一些必要的时钟帧更新
        MELRAVO.Game.Utils.SmoothDTMgr.instance.Update();
        if (_launch != null)
        {
            _launch.Update();
        }

        TimeHelper.Update();
        ResManager.Instance.Update();
        UIResMgr.Instance.Update();

        //1）游戏逻辑的时钟帧更新
        if (_luaPrepare)
            LuaScriptMgr.Instance.Update();

        //2）语音帧轮询
#if UNITY_ANDROID
        GCloudVoiceProxy.instance.Poll();
#endif
    }

    static Queue<Action> callbacks = new Queue<Action>();
    public static void AddCb(Action act)
    {
        lock (callbacks)
        {
            callbacks.Enqueue(act);
        }
    }

    void HandleCallback()
    {
        lock (callbacks)
        {
            while (callbacks.Count > 0)
            {
                Action act = callbacks.Dequeue();
                try
                {
                    act();
                }
                catch (Exception e)
                {
                    XLogger.Warning(e.ToString());
                }
            }
        }
    }

    void LateUpdate()
    {
        if (_luaPrepare)
            LuaScriptMgr.Instance.LateUpdate();

        HandleCallback();
    }

    void FixedUpdate()
    {
        if (_luaPrepare)
            LuaScriptMgr.Instance.FixedUpdate();
    }


    void OnApplicationFocus(bool focus)
    {
        switch (Application.platform)
        {
#if UNITY_IPHONE
            case RuntimePlatform.IPhonePlayer:
                {
                    break;
                }
#endif


        }
    }

    /// <summary>
    /// 初始化常用管理器
    /// </summary>
    IEnumerator initManager()
    {
        //加载Dotween
        DOTween.Init(true, null, null).SetCapacity(100, 30);

        JavaMrg.getInstance().Init();

        DeviceDepConfigMgr.instance.ApplyScreenRotationSetting();

        SDKCallbackManager sdkCallbackMgr = GameObject.Find("Main Camera").AddComponent<SDKCallbackManager>();
        sdkCallbackMgr.loginCallback = OnSDKLoginFinished;
        SDKProxy.instance.setDefaultCallbackGameObj("Main Camera");

        yield return true;
    }

    private void OnSDKLoginFinished()
    {
        StartCoroutine(HandleAfterSDKLogin());
    }

    private void OnApplicationPause(bool paused)
    {
        XLogger.Warning("########## Main.OnApplicationPause() paused: {0}", paused);

        if (!paused)
        {
            DeviceDepConfigMgr.instance.ApplyScreenRotationSetting();
        }

        if (LuaScriptMgr.isRunStart)
        {
            LuaScriptMgr.Instance.CallLuaFunction("GameCourse.OnApplicationPause", paused);
        }
    }

    void Startlogger()
    {
        GameObject logger = GameObject.Find("URoot/Canvas/logger");
        if (DevConfigMgr.instance.isShowLogWin)
        {
            logger.SetActive(true);
            GameObject b = logger.transform.GetChild(0).gameObject;
            b.SetActive(true);
            b.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                TestConsole.SetVisible();
            });
        }
        else
        {
            logger.SetActive(false);
        }
    }

    void OnDestroy()
    {
        _changeTipsCor = null;

        LuaScriptMgr.TotalDestroy();
        AppNet.close();

        ChatMqttAPI.CloseConnection();

        XLogger.Release();
    }
}
