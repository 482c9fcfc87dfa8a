/*
 * Downloads files from a base URL with a fixed number of loaders. Repeated requests for one file
 * share a single download. GetFileContent registers a callback and queues the name once. Each
 * Update call starts at most one queued download on an idle loader. When a download ends,
 * OnResFileLoaded calls the global callback and then every registered callback with the bytes, or
 * with null on error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zero.ZeroEngine.Base;

namespace Zero.ZeroEngine.Base
{
	public class ResNetFileHelper
	{
		#region 私有类

		//NetLoader
		sealed class NetLoader
		{
			public bool isInLoad;
			public string inLoadResName;

			/// <summary>
			/// Each loader runs one download at a time. isInLoad marks it busy until Load ends.
			/// </summary>
			private WWW _www;

			public NetLoader()
			{
			}

			public IEnumerator Load(string url, OnNetLoaded onLoaded)
			{
				_www = new WWW(url);
				yield return _www;	// 	等待下载返回
				byte[] content = null;
				if(_www.error == null)
				{
					content = _www.bytes;
				}
				else
				{
					XLogger.Error("www load {0} error: {1}", url, _www.error);
				}
				// The loader is freed only after the callback returns, so it stays busy while the
				// callback runs.
				if(onLoaded != null)
				{
					try
					{
						onLoaded(inLoadResName, content);
					}
					catch(Exception e)
					{
						XLogger.Error("NetLoader onLoaded error, {0} ({1})", url, e.Message);
					}
				}
				isInLoad = false;
				inLoadResName = null;
				_www.Dispose();
				_www = null;
			}
		}
		#endregion

		public delegate void OnNetLoaded(string resFileName, byte[] content);
		public delegate void OnResNetFileLoaded(byte[] content);

		//变量
		private string _netBaseUrl = "";
		private int _maxLoadNum;
		private NetLoader[] _loaders;
		private List<string> _waitLoads = new List<string>();
		private Dictionary<string, List<OnResNetFileLoaded>> _tasks = new Dictionary<string, List<OnResNetFileLoaded>>();
		private OnNetLoaded _onNetLoaded;

		//方法
		public ResNetFileHelper(string netBaseUrl, int maxLoadNum = 3)
		{
			XLogger.Assert(!string.IsNullOrEmpty(netBaseUrl));
			// maxLoadNum sets how many downloads can run at once, for example 3 loaders allow up
			// to 3.
			XLogger.Assert(maxLoadNum > 0);
			_netBaseUrl = netBaseUrl;
			_maxLoadNum = maxLoadNum;
			_loaders = new NetLoader[_maxLoadNum];
			for(int i = 0; i < _maxLoadNum; ++i)
			{
				_loaders[i] = new NetLoader();
			}
		}

		public void SetNetLoadedCallback(OnNetLoaded onNetLoaded)
		{
			_onNetLoaded = onNetLoaded;
		}

		public void GetFileContent(string resFileName, OnResNetFileLoaded onLoaded)
		{
			List<OnResNetFileLoaded> onLoadeds = null;
			// The first request for a name creates its callback list and queues the name. Later
			// requests only add their callback.
			if(!_tasks.TryGetValue(resFileName, out onLoadeds))
			{
				onLoadeds = new List<OnResNetFileLoaded>();
				_tasks.Add(resFileName, onLoadeds);
				_waitLoads.Add(resFileName);
			}
			onLoadeds.Add(onLoaded);
		}

		public void CancelGetFileContent(string resFileName, OnResNetFileLoaded onLoaded)
		{
			List<OnResNetFileLoaded> onLoadeds = null;
			if(_tasks.TryGetValue(resFileName, out onLoadeds))
			{
				// Cancelling the last callback also removes the name from the queue. If the
				// download has already started, it runs on, but no callback remains for it.
				onLoadeds.Remove(onLoaded);
				if(onLoadeds.Count == 0)
				{
					_waitLoads.Remove(resFileName);
					_tasks.Remove(resFileName);
				}
			}
		}

		public void Update()
		{
			if(_waitLoads.Count > 0)
			{
				//load
				NetLoader loader = GetIdleLoader();
				if(loader != null)
				{
					// Names are started in the order they were requested. The URL is the base URL
					// plus the name.
					string resName = _waitLoads[0];
					_waitLoads.RemoveAt(0);
					XLogger.Assert(_tasks.ContainsKey(resName));
					string resUrl = _netBaseUrl + resName;
					loader.inLoadResName = resName;
					loader.isInLoad = true;
					CoroutineHelper.Instance.StartCoroutine(ResManagerConfig.coroutineName, loader.Load(resUrl, OnResFileLoaded));
				}
			}
		}

		#region 私有

		NetLoader GetIdleLoader()
		{
			for(int i = 0; i < _maxLoadNum; ++i)
			{
				if(_loaders[i].isInLoad == false)
				{
					return _loaders[i];
				}
			}
			return null;
		}

		void OnResFileLoaded(string resFileName, byte[] content)
		{
			// The global callback runs before the per-request callbacks, and its exceptions are
			// logged, not rethrown.
			if(_onNetLoaded != null)
			{
				try
				{
					_onNetLoaded(resFileName, content);
				}
				catch(Exception e)
				{
					XLogger.Error("OnResFileLoaded onNetLoaded error: {0}", e.Message);
				}
			}
			List<OnResNetFileLoaded> onLoadeds = null;
			if(_tasks.TryGetValue(resFileName, out onLoadeds))
			{
				// The entry is removed before the callbacks run, so one that requests the same name
				// again starts a new download, and one that cancels changes nothing here.
				_tasks.Remove(resFileName);
				int length = onLoadeds.Count;
				for(int i = 0; i < length; ++i)
				{
					try
					{
						if(onLoadeds[i] != null)
							onLoadeds[i](content);
					}
					catch(Exception e)
					{
						XLogger.Error("onLoadeds call error, ({0})", e.Message);
					}
				}
				onLoadeds.Clear();
			}
		}
		#endregion
	}
}
