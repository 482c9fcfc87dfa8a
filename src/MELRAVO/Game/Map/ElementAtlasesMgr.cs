/*
 * Eagerly created singleton that loads the sprite atlases used by basic map elements from asset
 * bundles and caches their sprites by an integer key. The constructor maps each path in
 * GlobalResMgr's list to its list index. LoadAtlases requests one bundle per path. Each completion
 * stores that bundle's sprites under the index and counts up, and the callback fires once every
 * path has reported. The getters read this cache and need loading to have finished for the key
 * they ask for.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Zero.ZeroEngine.Base;

namespace MELRAVO.Game.Map
{
	/// <summary>
	/// 保存和地图基础元素（草、花、蚯蚓、蘑菇等）使用的静态图集，避免到时候生成太多的动态图集
	/// </summary>
	public class ElementAtlasesMgr
	{
		private static readonly ElementAtlasesMgr _instance = new ElementAtlasesMgr();
		public static ElementAtlasesMgr Instance
		{
			get
			{
				return _instance;
			}
		}

		private ElementAtlasesMgr()
		{
			// Each path is keyed by its position in the list, and a path listed twice would make
			// Add throw.
			_atlasPathDict = new Dictionary<string, int>();
			for (int i = 0; i < GlobalResMgr.Instance.ElementAtlasPathList.Count; ++i)
			{
				_atlasPathDict.Add(GlobalResMgr.Instance.ElementAtlasPathList[i], i);
			}
		}

		public void LoadAtlases(Action callback)
		{
			// Only the latest callback is kept, and the counter restarts at zero on each call.
			_loaded = callback;

			_loadedCount = 0;
			foreach (var _pair in _atlasPathDict)
			{
				Zero.ZeroEngine.Base.ResManager.Instance.LoadRes(_pair.Key, new Zero.ZeroEngine.Base.ResManager.LoadFinished(OnAtlasABLoaded), _pair.Value, LoadPriority.Normal);
			}
		}

		public Sprite[] GetSpriteArrayList(int eat)
		{
			return _sprsDict[eat];
		}

		/// <summary>
		/// When the key has no stored list, a new list is copied from the cached sprite array.
		/// </summary>
		public List<Sprite> GetSpriteList(int eat)
		{
			List<Sprite> sprList = null;
			if (!_sprListDict.TryGetValue(eat, out sprList))
			{
				Sprite[] sprs = _sprsDict[eat];
				sprList = new List<Sprite>(sprs);
			}
			return sprList;
		}

		/// <summary>
		/// The name-to-sprite map is built once per key and then cached; two sprites with the same
		/// name in one atlas would make Add throw.
		/// </summary>
		public Dictionary<string, Sprite> GetSpriteDict(int eat)
		{
			Dictionary<string, Sprite> sprDict = null;
			if (!_sprDictDict.TryGetValue(eat, out sprDict))
			{
				sprDict = new Dictionary<string, Sprite>();
				Sprite[] sprs = _sprsDict[eat];
				foreach (Sprite spr in sprs)
				{
					sprDict.Add(spr.name, spr);
				}
				_sprDictDict.Add(eat, sprDict);
			}
			return sprDict;
		}

		private void LoadAtlasRes(string path, int eat)
		{
			var sprs = Resources.LoadAll<Sprite>(path);
			_sprsDict.Add(eat, sprs);
			NotifyOneAtlasLoaded();
		}

		private void OnAtlasABLoaded(LoadResult lr)
		{
			// The list index passed as the load parameter comes back here and tells which atlas
			// has finished.
			int eat = (int)lr.param;
			AssetBundle ab = null;
			var content = lr.item.content as ABAsyncResObjContent;
			if (content != null)
			{
				ab = content.GetBasicRes() as AssetBundle;
			}
			else
			{
				XLogger.Error("@@@@@@ abResObjContent is null, content: {0}", lr.item.content.GetType().FullName);
			}
			XLogger.Assert(null != ab);
			var sprs = ab.LoadAllAssets<Sprite>();
			_sprsDict.Add(eat, sprs);
			NotifyOneAtlasLoaded();
		}

		private void NotifyOneAtlasLoaded()
		{
			++_loadedCount;
			// With an empty path list no load starts, so this is never reached and the callback
			// never fires.
			if (_loadedCount >= _atlasPathDict.Count && null != _loaded)
			{
				_loaded();
			}
		}

		private Action _loaded = null;
		private int _loadedCount = 0;

		//地图元素ETA和图集的对应关系
		private Dictionary<string, int> _atlasPathDict = new Dictionary<string, int>();

		// 地图元素图集ETA和图集的索引数组的对应关系
		private Dictionary<int, Sprite[]> _sprsDict = new Dictionary<int, Sprite[]>();
		private Dictionary<int, List<Sprite>> _sprListDict = new Dictionary<int, List<Sprite>>();
		private Dictionary<int, Dictionary<string, Sprite>> _sprDictDict = new Dictionary<int, Dictionary<string, Sprite>>();
	}
}
