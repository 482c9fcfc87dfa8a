/*
 * Singleton entry point for loading and releasing resources. The "Sim" methods load directly
 * through a loader from ResLoadConfig and return its coroutine. LoadRes, PreLoadRes and
 * CancelLoadRes route requests through the operation dispatcher, which shares the LoadTaskBatch
 * and ResCachePool with the execution dispatcher. Update must be called regularly: it advances the
 * execution dispatcher and the cache pool and periodically unloads unused assets.
 */
using UnityEngine;
using System;
using Game.UpdateSys;
using Object = UnityEngine.Object;

namespace Zero.ZeroEngine.Base
{
	public class ResManager
	{
		private static ResManager _instance;
		/// <summary>
		/// Interval in seconds between Resources.UnloadUnusedAssets calls made from Update.
		/// </summary>
		private float UNLOAD_UNUSED_ASSETS_TIME = 90.0f;

		public static ResManager Instance
		{
			get
			{
				if(_instance == null)
				{
					// Created lazily on first access, with no locking.
					_instance = new ResManager();
				}
				return _instance;
			}
		}

		private ResVersion _resVersion;
		private ResDepender _resDepender;
		private LoadTaskBatch _loadTaskBatch;
		private ResCachePool _cachePool;
		private OpTaskDispatcher _opTaskDispatcher;
		private DoTaskDispatcher _doTaskDispatcher;
		private float _lastedUnloadTime;

		private ResManager()
		{
			_resVersion = new ResVersion();
			_resDepender = new ResDepender();
			_loadTaskBatch = new LoadTaskBatch();
			_cachePool = new ResCachePool();
			_opTaskDispatcher = new OpTaskDispatcher(_resDepender, _loadTaskBatch, _cachePool);
			// Both dispatchers get the same LoadTaskBatch and cache pool, so tasks queued by one
			// are carried out by the other.
			_doTaskDispatcher = new DoTaskDispatcher(_loadTaskBatch, _cachePool);
		}

		public void SetBasePath(string basePath)
		{
			ResManagerConfig.basePath = basePath;
		}

		#region simpleLoad

		public delegate void SimLoadFinished(Object asset);

		public Coroutine SimLoadRes(string resPath, SimLoadFinished simOnLoaded)
		{
			resPath = ResPathConvert(resPath);
			BasicResLoad _simLoader = ResLoadConfig.GetResLoad();
			// The wrapper takes the bundle's main asset, then calls Unload(false), which frees the
			// bundle but keeps loaded objects. Because it still calls simOnLoaded, with null if
			// the load failed, callers always get a callback.
			return _simLoader.BeginLoad(resPath, new SimLoadFinished((asset) =>
				{
					AssetBundle ab = asset as AssetBundle;
					Object obj = null;
					if(ab != null)
					{
						obj = ab.GetMainAsset();
						ab.Unload(false);
					}
					else
					{
						XLogger.Error("SimLoadRes {0} failed, ab == null", resPath);
					}
					if(simOnLoaded != null)
					{
						simOnLoaded(obj);
					}
				}));
		}

		public delegate void SimLoadWithParamFinished(Object asset, object param);

		public Coroutine SimLoadRes(string resPath, SimLoadWithParamFinished simWithParamOnLoaded, object param)
		{
			resPath = ResPathConvert(resPath);
			BasicResLoad _simLoader = ResLoadConfig.GetResLoad();
			return _simLoader.BeginLoad(resPath, new SimLoadWithParamFinished((asset, p) =>
				{
					AssetBundle ab = asset as AssetBundle;
					Object obj = null;
					if(ab != null)
					{
						obj = ab.GetMainAsset();
						ab.Unload(false);
					}
					else
					{
						XLogger.Error("SimLoadRes {0} failed, ab == null", resPath);
					}
					if(simWithParamOnLoaded != null)
					{
						simWithParamOnLoaded(obj, p);
					}
				}), param);
		}

		public delegate void SimABLoadFinished(Object asset, AssetBundle ab);

		/// <summary>
		/// Hands the cached-bundle loader's result straight to simOnLoaded without taking the main
		/// asset.
		/// </summary>
		public Coroutine SimLoadAB(string resPath, SimLoadFinished simOnLoaded)
		{
			resPath = ResPathConvert(resPath);
			BasicResLoad simABLoader = ResLoadConfig.GetResLoad(BaseResLoadType.BRLT_ABCacheLoad);
			return simABLoader.BeginLoad(resPath, simOnLoaded);
		}

		public Coroutine SimLoadAB(string resPath, SimABLoadFinished simOnLoaded)
		{
			resPath = ResPathConvert(resPath);
			BasicResLoad simABLoader = ResLoadConfig.GetResLoad(BaseResLoadType.BRLT_ABCacheLoad);
			// Unlike SimLoadRes, the bundle is not unloaded and is passed to the caller with its
			// main asset, so the caller owns unloading it.
			return simABLoader.BeginLoad(resPath, new SimLoadFinished((asset) =>
				{
					AssetBundle ab = asset as AssetBundle;
					Object obj = null;
					if(ab != null)
					{
						obj = ab.GetMainAsset();
					}
					else
					{
						XLogger.Error("SimLoadAB {0} failed, ab == null", resPath);
					}
					if(simOnLoaded != null)
					{
						simOnLoaded(obj, ab);
					}
				}));
		}

		public Coroutine SimLoadABNoCache(string resPath, SimLoadFinished simOnLoaded)
		{
			resPath = ResPathConvert(resPath);
			BasicResLoad simABLoader = ResLoadConfig.GetResLoad(BaseResLoadType.BRLT_ABLoad);
			return simABLoader.BeginLoad(resPath, simOnLoaded);
		}

		public delegate void SimMultiLoadFinished(Object[] assets);

		/// <summary>
		/// Seq and Con differ only in the multi-loader used: ResMultiLoadSeq versus
		/// ResMultiLoadCon.
		/// </summary>
		public void SimLoadResSeq(string[] resPaths, SimMultiLoadFinished simOnMultiLoaded)
		{
			resPaths = ResPathConvert(resPaths);
			ResMultiLoadSeq multiLoadSeq = new ResMultiLoadSeq(resPaths, simOnMultiLoaded, null);
			multiLoadSeq.BeginLoad();
		}

		public void SimLoadResCon(string[] resPaths, SimMultiLoadFinished simOnMultiLoaded)
		{
			resPaths = ResPathConvert(resPaths);
			ResMultiLoadCon resMultiLoadCon = new ResMultiLoadCon(resPaths, simOnMultiLoaded, null);
			resMultiLoadCon.BeginLoad();
		}

		#endregion



		#region asyncLoad

		public ResVersion resVersion
		{
			get
			{
				return _resVersion;
			}
		}

		public ResDepender resDepender
		{
			get
			{
				return _resDepender;
			}
		}

		public int PreLoadRes(string resPath)
		{
			resPath = ResPathConvert(resPath);
			// No callback or param, so this only queues the load at Normal priority.
			LoadParam loadParam = new LoadParam(resPath, null, null, LoadPriority.Normal);
			_opTaskDispatcher.AddTask(loadParam);
			return 0;
		}

		public delegate void LoadFinished(LoadResult result);

		public int LoadRes(string resPath, LoadFinished onLoaded, object param = null, LoadPriority prior = LoadPriority.Normal)
		{
			// The path must be non-empty and use no backslashes. The return value is always 0.
			XLogger.Assert(!string.IsNullOrEmpty(resPath) && resPath.IndexOf("\\") == -1);
			resPath = ResPathConvert(resPath);
			LoadParam loadParam = new LoadParam(resPath, onLoaded, param, prior);
			_opTaskDispatcher.AddTask(loadParam);
			return 0;
		}

		public int LoadRes(LoadParam loadParam)
		{
			XLogger.Assert(!string.IsNullOrEmpty(loadParam.resPath) && loadParam.resPath.IndexOf("\\") == -1);
			loadParam.resPath = ResPathConvert(loadParam.resPath);
			_opTaskDispatcher.AddTask(loadParam);
			return 0;
		}

		public int CancelLoadRes(string resPath, LoadFinished onLoaded)
		{
			XLogger.Assert(!string.IsNullOrEmpty(resPath) && resPath.IndexOf("\\") == -1, "{0} format not correct!", resPath);
			resPath = ResPathConvert(resPath);
			// Both dispatchers are told to cancel, so the request is dropped whether it is still
			// queued or already being run.
			_opTaskDispatcher.CancelTask(resPath, onLoaded);
			_doTaskDispatcher.CancelTask(resPath, onLoaded);
			return 0;
		}

		public delegate void LoadFinishedRI(ResItem resItem);

		public delegate void LoadFinishedRIP(ResItem resItem, object param);

		public delegate void LoadProgress(float progress);

		public void Update()
		{
			_doTaskDispatcher.Update();
			_cachePool.Update();

			// _lastedUnloadTime starts at 0, so the first unload happens once TimeHelper.curTime
			// reaches 90, then every 90 seconds after that.
			float curTime = TimeHelper.curTime;
			if(curTime - _lastedUnloadTime >= UNLOAD_UNUSED_ASSETS_TIME)
			{
				Resources.UnloadUnusedAssets();
				_lastedUnloadTime = curTime;
			}
		}

		public void Clearup()
		{
			_cachePool.Clearup();
			Resources.UnloadUnusedAssets();
		}

		public string LogPoolState()
		{
			return _cachePool.LogPoolState();
		}

		#endregion

		#region syncLoad

		public int DelRes(string resPath)
		{
			resPath = ResPathConvert(resPath);
			// OnlyGetResItem is used rather than RequestResItem, so an uncached path releases
			// nothing.
			ResItem resItem = _cachePool.OnlyGetResItem(resPath);
			if(resItem != null)
			{
				resItem.ReleaseRef();
			}
			return 0;
		}
		
		public int DelRes(ResItem item)
		{
			item.ReleaseRef();
			return 0;
		}
		
		public ResItem GetRes(string resPath)
		{
			resPath = ResPathConvert(resPath);
			ResItem resItem = _cachePool.RequestResItem(resPath);
			return resItem;
		}

		#endregion

		/// <summary>
		/// Paths are currently returned unchanged; every public entry point passes through here.
		/// </summary>
		private string ResPathConvert(string resPath)
		{
			return resPath;
		}

		private string[] ResPathConvert(string[] resPaths)
		{
			return resPaths;
		}
	}
}
