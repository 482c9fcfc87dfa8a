/*
 * Starts the editor scene and initializes it through a chain of asynchronous loads. Start records
 * the singleton, fills the GameGlobal camera and canvas references, and gives resource loading the
 * local version list. It then begins the chain, where each load's callback starts the next: global
 * resource config, common UI atlases, Lua files, preloaded resources and element atlases. The last
 * step runs LoadCritReses, which builds the pools, starts Lua and initializes the model, view,
 * input and controller. Update ticks the time, resource and Lua managers every frame, and it
 * drives the camera and text only after initDone is set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Zero.UI;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;
using MELRAVO.Game;
using MELRAVO.Game.Map;


public class BGEditorDriver : MonoBehaviour
{
    private static BGEditorDriver _Instance;
    public static BGEditorDriver Instance { get { return _Instance; } }

	public GameObject camFollowObj;//摄像机跟随的假物体，实时刷新引擎摄像机跟着的位置
    public GameObject hero_followObject;//摄像机跟随的对象
    public GameObject preInitObjectRoot;//预生成对象池的父对象
    private bool initDone;
	void Start()
    {
        _Instance = this;

        Global.assembly = Assembly.Load("Assembly-CSharp");
		GameGlobal.mainCamera = Camera.main;
		// Both lookups depend on these exact hierarchy paths; if either object is missing, Find
		// returns null and the GetComponent call throws.
		GameGlobal.uiCamera = GameObject.Find("URoot/UICamera").GetComponent<Camera>();
		GameGlobal.uiCanvas = GameObject.Find("URoot/Canvas").GetComponent<Canvas>();
		GameGlobal.uiCanvasRT = GameGlobal.uiCanvas.GetComponent<RectTransform>();

		// Mend: bundle loads read ResVersion, which UMain sets from the version check; this scene has none,
		// so it gets the empty local list (every bundle loads uncached).
		ResManager.Instance.resVersion.SetInfo(Game.UpdateSys.GameVersionMgr.instance.localResVerDict);
		//生成global_res.lua
		GlobalResMgr.Instance.GenGlobalResConfig(LoadUIAtlasFromSpritePacker);
     }

     void Update() {
        //每帧更新时间管理器TimeHelper
        TimeHelper.Update();
        ResManager.Instance.Update();//加载asset，实例化对象 相关

        // The Lua update runs only once the Lua manager reports it has started, so frames before
        // LoadCritReses skip it.
        if (LuaScriptMgr.isRunStart)
        {
            LuaScriptMgr.Instance.Update();
        }
        // initDone is set only at the end of LoadCritReses, so the controller and view are not
        // touched before their Init and BuildPanel calls.
        if(initDone)
        {
            BGEditorControll.Instance.UpdateCam();
            BGEditorView.Instance.ShowText();
        }
     }

     
     

     #region 先加载资源，在加载代码

     /// <summary>
     /// 从spritePacker中加载UI图集
     /// </summary>
     void LoadUIAtlasFromSpritePacker() {
         OnUIAtlasFromSpritePackerLoaded();
     }

     /// <summary>
     /// The default parameters let this be called directly with no arguments while still fitting a
     /// callback that passes an asset and a bundle.
     /// </summary>
     void OnUIAtlasFromSpritePackerLoaded(Object asset = null, AssetBundle ab = null)
     {
         USpriteMgr.Instance.PreloadAtlas(OnAtlasLoaded);
     }

     //加载公共图集结束，加载lua
     void OnAtlasLoaded(bool result)
     {
         // A failed atlas load is only logged, and the chain still goes on to load Lua.
         if (!result)
             XLogger.Error("加载公共图集失败");
         else
             XLogger.Info("加载公共图集成功");

         LuaFileManager.Instance.Init(OnLuaLoadHandler);
     }

     /// <summary>
     /// 加载lua后的回调
     /// </summary>
     void OnLuaLoadHandler(bool result, object param)
     {
         // A Lua load failure ends the chain here, so initDone is never set and Update never
         // drives the controller or view.
         if (!result)
         {
             XLogger.Error("加载lua文件失败（由prefab生成的Assetbundle）");
             return;
         }
         XLogger.Info("加载lua文件成功");

         PreloadReses.Instance.Preload(OnResPreloaded);
     }

     void OnResPreloaded()
     {
         XLogger.Info("预加载资源完毕");

         // 场景食物元素相关图集
         ElementAtlasesMgr.Instance.LoadAtlases(OnElementAtlasesLoaded);
     }

     void OnElementAtlasesLoaded()
     {
         XLogger.Info("场景元素相关的图集加载完毕");
         StartCoroutine(LoadCritReses());
     }
    #endregion

    IEnumerator LoadCritReses()
    {
        #region 实例化摄像机跟随对象----//保证最先实例化、因为其它在awake中进行的实例化需要确定摄像机的远近、指向
        camFollowObj = new GameObject("camFollowObj");
        hero_followObject = GameObject.Find("hero_followObject");
        preInitObjectRoot = new GameObject("preInitObjectRoot");
        #endregion

        #region 第一阶段：加载prefab、lua，在 normal优先级 下进行的初始化----做资源加载、实例化、数据的组装和初始化 
		//加载食物
		FoodMgr.Instance.Init ();
		
		// 加载草地
		GrassMgr.Instance.Init ();

		//生成食物对象池
		FoodObjectPool.Instance.Init ();
		GrassObjectPool.Instance.Init ();

        //安排预先创建的草
		GrassObjectPool.Instance.AddPreInitGrass(36);
        
        //安排随机生成对象池
        StartCoroutine(FoodObjectPool.Instance.AddPreInitRandomFood(200));
        #endregion
        
        // Lua must be started before the model, because BGEditorModel.GetData reads its tables
        // through Lua function calls.
        LuaScriptMgr.Instance.Start ();

        #region 初始化游戏数据
        BGEditorModel.Instance.GetData();
        #endregion

        #region 创建UI对象
        BGEditorView.Instance.BuildPanel();
        #endregion

        #region 初始化操作监听
        BGEditorPlayerInput.Instance.Init();
        #endregion

        #region 初始化主控制器
        BGEditorControll.Instance.Init();
        #endregion

		initDone = true;
        // All of the setup above runs in one frame before this single yield.
        yield return true;
	}
}
