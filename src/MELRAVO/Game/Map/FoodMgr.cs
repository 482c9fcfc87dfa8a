/*
 * Tracks every food on the map. Fixed foods are placed in the map prefab, while random foods are
 * numbered, and each one's zone and position follow from its id alone. Fixed foods are collected
 * from the map, then instantiated on demand and toggled active. A random food is first marked as
 * loading in its zone, then requested from FoodObjectPool, whose OnLoaded hook (set in Init) hands
 * the object back to OnOneFoodLoaded to be placed and registered in _foodZoneDict and
 * _foodObjDict. Init and CollectFoodZones must run before any random food is added, and ClearFoods
 * drops all of this state and ends timed generation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zero.UI;
using MELRAVO.Game.Utils;

namespace MELRAVO.Game.Map
{
    /// <summary>
    /// Request carried from AddRandomFoods through the pool back to OnOneFoodLoaded; a zero id or a
    /// missing zone makes it invalid, and such requests are ignored there.
    /// </summary>
    public struct AddFoodParams : IInst
    {
        public int foodID;
        public FoodZone fz;
        public Vector3 pos;

        public bool IsValid()
        {
            return 0 != foodID && null != fz;
        }

        public void OnBeforeBeingUsed()
        {
        }

        public void OnAfterBeingUsed()
        {
        }
    }
	public class FoodMgr
	{
		/// <summary>
		/// Random food ids span this inclusive range; CalRandomFoodZoneID splits it evenly over the
		/// zones, and CalRandomFoodPos derives seeds from it.
		/// </summary>
		public static int RandFoodBeginID = 1;
		public static int RandFoodEndID = 363000;

		private static readonly FoodMgr _instance = new FoodMgr();
		public static FoodMgr Instance
		{
			get
			{
				return _instance;
			}
		}

		public static  readonly string FoodZonesRootName = "FoodZones";
		public static  readonly string FixedFoodRootName = "Foods";
		private static readonly string _FoodNameFormat = "Food({0})";

        private FoodMgr() { }

		/// <summary>
		/// Builds a Foods root with FixedFoods and RandomFoods children, all kept across scene
		/// loads, and routes the pool's loaded objects to OnOneFoodLoaded.
		/// </summary>
		public void Init()
		{
			_runtimeFoodsRoot = new GameObject("Foods").transform;
			GameObject.DontDestroyOnLoad(_runtimeFoodsRoot.gameObject);
			_runtimeFixedFoodsRoot = new GameObject("FixedFoods").transform;
			GameObject.DontDestroyOnLoad(_runtimeFixedFoodsRoot.gameObject);
			_runtimeFixedFoodsRoot.SetParent(_runtimeFoodsRoot, false);
			_runtimeRandomFoodsRoot = new GameObject("RandomFoods").transform;
			GameObject.DontDestroyOnLoad(_runtimeRandomFoodsRoot.gameObject);
			_runtimeRandomFoodsRoot.SetParent(_runtimeFoodsRoot, false);
			FoodObjectPool.Instance.OnLoaded = OnOneFoodLoaded;
		}

		public FoodZone[] foodZoneList
		{
			get
			{
				return _foodZoneList;
			}
		}

		public void CollectFixedFoods(GameObject mapGO)
		{
			// The map must have a child with this name; otherwise Find returns null and reading
			// gameObject fails.
			GameObject fixedFoodRootGO = mapGO.transform.Find(FixedFoodRootName).gameObject;
			Food[] fs = fixedFoodRootGO.GetComponentsInChildren<Food>();
			_fixedFoodConfDict.Clear();
			for (int i = 0; i < fs.Length; ++i)
			{
				Food f = fs[i];
				// Food ids under the root must be unique, because Add throws on a duplicate.
				_fixedFoodConfDict.Add(f.id, f);
			}
		}

		public void CollectFoodZones(GameObject mapGO)
		{
			GameObject foodZonesRootGO = mapGO.transform.Find(FoodZonesRootName).gameObject;
			_foodZoneList = foodZonesRootGO.GetComponentsInChildren<FoodZone>();
			// Sorting uses FoodZone's own comparison, and the resulting order is what
			// CalRandomFoodZoneID indexes into.
			System.Array.Sort(_foodZoneList);
		}

		// 在固定食物列表中找出需要的都加到场景树中去
		public void AddFixedFood(int id)
		{
			if (!_fixedFoodConfDict.ContainsKey(id))
			{
				Zero.ZeroEngine.Base.XLogger.Error("Can't find fixed food! ID: {0}", id);
				return;
			}
			Food conf = _fixedFoodConfDict[id];

			Food f = null;
			// The runtime copy is made once per id and reused; later calls, such as after
			// RemoveFood has hidden it, only reactivate it.
			if (!_fixedFoodDict.TryGetValue(id, out f))
			{
                UnityEngine.Object fgo = PreloadReses.Instance.GetRes(PreloadResType.Food);
                GameObject go = GameObject.Instantiate(fgo) as GameObject;
                go.name = string.Format(_FoodNameFormat, id);
                go.transform.position = conf.transform.position;
                go.transform.rotation = conf.transform.rotation;
                go.transform.SetParent(_runtimeFixedFoodsRoot, true);
                f = go.AddComponent<Food>();
                f.CopyInfos(conf);
                // Components are created from type names looked up in Global.assembly, and a fixed
                // food's tween runs for 0.5 s, against 0.1 s on the pool template.
                var cr = go.AddComponent(Global.assembly.GetType("MELRAVO.Game.Base.CollisionRange")) as MELRAVO.Game.Base.CollisionRange;
                cr.rangeObj = go.transform;
                f.collisionRange = cr;
                var tp = go.AddComponent(Global.assembly.GetType("TweenPosition")) as TweenPosition;
                tp.duration = 0.5f;
                f.tweenPosCom = tp;
                f.AddTweenPosCallback();
				_fixedFoodDict.Add(id, f);
			}
			f.gameObject.SetActive(true);
		}

		public void AddRandomFoodsByProtoList(LuaInterface.LuaTable foodIDTab)
		{
			if (null == _foodZoneList)
            {
                SDKProxy.instance.sdkCall("reportException&FoodZone Not Init AddRandomFoodsByProtoList1&1");
                return;
			}

			_tmpIDList.Clear();
			double[] foodIDInfoList = foodIDTab.ToArray<double>();
			int pos = 0;
			// The array is read as pairs of inclusive begin and end ids; for example, [10, 12, 20,
			// 20] adds ids 10, 11, 12 and 20. The array must therefore have an even length.
			while (pos < foodIDInfoList.Length)
			{
				int foodBeginID = (int)foodIDInfoList[pos++];
				int foodEndID = (int)foodIDInfoList[pos++];
				int count = foodEndID - foodBeginID + 1;
				for (int i = 0; i < count; ++i)
				{
					_tmpIDList.Add(foodBeginID + i);
					int fzID = CalRandomFoodZoneID(foodBeginID + i, _foodZoneList);
					// Each id is marked as loading in its zone before AddRandomFoods runs, since
					// AddRandomFoods skips ids without that mark.
					_foodZoneList[fzID].AddLoadindFood(foodBeginID + i);
				}
			}
			AddRandomFoods(_tmpIDList);
		}

		/// <summary>
		/// Range pairs are added before single ids, and each helper clears _tmpIDList first, so the
		/// two batches stay separate.
		/// </summary>
		public void AddRandFoodsByProto(LuaInterface.LuaTable foodBlockTab, LuaInterface.LuaTable foodIDTab)
		{
			if (null == _foodZoneList)
			{
				SDKProxy.instance.sdkCall("reportException&FoodZone Not Init AddRandomFoodsByProtoList2&2");
				return;
			}
			AddRandFoodsByBlockList(foodBlockTab);
			AddRandFoodsByIDList(foodIDTab);
		}

		public void AddRandFoodsByBlockList(LuaInterface.LuaTable foodBlockTab)
		{
			double[] foodIDInfoList = foodBlockTab.ToArray<double>();
			_AddRandFoodsByBlockList(foodIDInfoList);
		}

		private void _AddRandFoodsByBlockList(double[] foodIDInfoList)
		{
			_tmpIDList.Clear();
			int pos = 0;
			while (pos < foodIDInfoList.Length)
			{
				int foodBeginID = (int)foodIDInfoList[pos++];
				int foodEndID = (int)foodIDInfoList[pos++];
				int count = foodEndID - foodBeginID + 1;
				for (int i = 0; i < count; ++i)
				{
					_tmpIDList.Add(foodBeginID + i);
					int fzID = CalRandomFoodZoneID(foodBeginID + i, _foodZoneList);
					_foodZoneList[fzID].AddLoadindFood(foodBeginID + i);
				}
			}
			AddRandomFoods(_tmpIDList);
		}

		public void AddRandFoodsByIDList(LuaInterface.LuaTable foodIDTab)
		{
			double[] foodIDInfoList = foodIDTab.ToArray<double>();
			_AddRandFoodsByIDList(foodIDInfoList);
		}

		private void _AddRandFoodsByIDList(double[] foodIDInfoList)
		{
			_tmpIDList.Clear();
			for (int i = 0; i < foodIDInfoList.Length; ++i)
			{
				int foodID = (int)foodIDInfoList[i];
				_tmpIDList.Add(foodID);
				int fzID = CalRandomFoodZoneID(foodID, _foodZoneList);
				_foodZoneList[fzID].AddLoadindFood(foodID);
			}
			AddRandomFoods(_tmpIDList);
		}

		/// <summary>
		/// Ids are not marked as loading here, so only ids already marked by an earlier call get
		/// created.
		/// </summary>
		public void AddRandomFoodsByIDRange(int beginID, int endID)
		{
			_tmpIDList.Clear();
			int count = endID - beginID + 1;
			for (int i = 0; i < count; ++i)
			{
				_tmpIDList.Add(beginID + i);
			}
			AddRandomFoods(_tmpIDList);
		}

		public void AddRandomFoodsByIDRangeWithinTime(int beginID, int endID, float time = 0)
		{ 
			if(_stopGeneFoods)
				 _stopGeneFoods = false;
			// All ids are marked as loading up front, so each later batch from the coroutine
			// passes the loading check in AddRandomFoods.
			for (int i = beginID; i <= endID; i ++)
			{
				int fzID = CalRandomFoodZoneID(i, _foodZoneList);
				_foodZoneList[fzID].AddLoadindFood(i);

			}
			CoroutineMgr.instance.StartCorountine(AddRandomFoodsWithinTime(beginID, endID, time));
		}
		/// <summary>
		/// 在指定的时间内将beginID到endID的食物一条条地生成出来
		/// </summary>
		private IEnumerator AddRandomFoodsWithinTime(int beginID, int endID, float time)
		{
			// sim is the fraction of the range to emit per second. A time of 0 or less makes it
			// infinite, so the Min below caps the first frame at the whole remaining range.
			float sim = time > 0? (1 / time) : float.PositiveInfinity;
			// A ClearFoods after this start ends this generation, also when a newer one has already
			// cleared _stopGeneFoods again; both are checked after each frame's wait.
			int clearCount = _clearFoodsCount;
			int curID = beginID;
			int totalCount = endID - beginID + 1;
			float geneCount = 0;	// 累积单位时间内要生成的食物
			while (curID <= endID)
			{
				yield return null;

				if (_stopGeneFoods || clearCount != _clearFoodsCount)
				{
					break;
				}

				// For example, ids 1 to 100 over 2 s at 0.02 s per frame give 0.02 * 0.5 * 100 = 1
				// food per frame. The cap keeps the total from passing endID, and any fractional
				// rest carries over to the next frame.
				geneCount += Mathf.Min(Time.deltaTime * sim * totalCount, endID - curID + 1);
				int igeneCount = (int)geneCount;
				if (0 < igeneCount)
				{
					AddRandomFoodsByIDRange(curID, curID + igeneCount - 1);
					curID += igeneCount;
					geneCount -= igeneCount;
				}
			}
		}

		public void AddRandomFoods(List<int> idList)
		{
			if (null == _foodZoneList || _foodZoneList.Length <= 0)
			{
                Zero.ZeroEngine.Base.XLogger.Error("Can't find food zones!");
				return;
			}
			int poolIndex = 0;
			for (int i = 0; i < idList.Count; ++i)
			{
				int id = idList[i];
				FoodZone fz = null;
				// The position is computed before the loading check, so the shared random seed is
				// reset even for ids that are then skipped.
				Vector3 foodLocalPos = CalRandomFoodPos(id, _foodZoneList, out fz);
                if (!fz.foodLoadingDict.ContainsKey(id))
                {
                    // An id that is not marked as loading is skipped; the rest of the batch goes on.
                    continue;
                }
                // poolIndex is never advanced, so every request takes the pool's first entry;
                // since AddFoodParams is a struct, afp is a local copy and its values are passed
                // on by value.
                AddFoodParams afp = _afpPool.GetInst(poolIndex);
                afp.foodID = id;
                afp.fz = fz;
                afp.pos = foodLocalPos;
				FoodObjectPool.Instance.AddRandomFood(afp);
			}
		}

		/// <summary>
		/// Called back by FoodObjectPool for each object, whether it was reused or newly cloned.
		/// </summary>
		private void OnOneFoodLoaded(UnityEngine.GameObject foodGO, AddFoodParams addFoodParams)
		{
            if (!addFoodParams.IsValid())
            {
                return;
            }
			int foodID = addFoodParams.foodID;
			FoodZone fz = addFoodParams.fz;
			Vector3 foodLocalPos = addFoodParams.pos;

			// An id that is already placed is removed first, so the new object takes its place in
			// both tables and in the zone.
			if (_foodObjDict.ContainsKey(foodID) || _foodZoneDict.ContainsKey(foodID))
            {
				RemoveFood(foodID);
			}
			Food f = foodGO.GetComponent<Food>();
			// A clone does not carry the template's tween callback, so each food gets its own.
			f.AddTweenPosCallback();
            f.id = foodID;
            f.type = FoodType.Small;
			foodGO.transform.position = foodLocalPos;
            foodGO.transform.SetParent(_runtimeRandomFoodsRoot, false);
            // The sprite is chosen at random from food01 to food07, because the int overload of
            // Random.Range excludes its upper bound.
            f.sprRenderer.sprite = USpriteMgr.Instance.GetPreloadSprite(USpriteMgr.ElementFoodAtlas, "food0" + Random.Range(1, 8));
            if (!foodGO.gameObject.activeInHierarchy)
            {
                foodGO.SetActive(true);
            }
            fz.AddFood(f);
            // The loading mark is dropped only after the food has been added to its zone.
            fz.RemoveLoadingFood(foodID);
            _foodZoneDict.Add(foodID, fz);
            _foodObjDict.Add(foodID, foodGO);
		}

		/// <summary>
		/// A fixed food is only hidden and stays in _fixedFoodDict for AddFixedFood to reuse. A
		/// random food is taken out of its zone and out of both lookup tables. In either case, the
		/// loading mark and the eaten mark are then cleared.
		/// </summary>
		public void RemoveFood(int foodID)
		{
			Food f = null;
			if (_fixedFoodDict.ContainsKey(foodID))
			{
				f = _fixedFoodDict[foodID];
				f.gameObject.SetActive(false);
			}
			else
			{
				FoodZone fz = null;
				if (_foodZoneDict.TryGetValue(foodID, out fz))
				{
					fz.RemoveFood(foodID);
					_foodZoneDict.Remove(foodID);
					_foodObjDict.Remove(foodID);
				}
				else
				{
					Zero.ZeroEngine.Base.XLogger.Error("Can't find the food zone of food, id: {0}", foodID);
				}
			}

			// The zone list must be set even for a fixed food, because the zone is computed from
			// the id.
			int fzID = CalRandomFoodZoneID(foodID, _foodZoneList);
			if (_foodZoneList[fzID].foodLoadingDict.ContainsKey(foodID))
			{
				_foodZoneList[fzID].RemoveLoadingFood(foodID);
			}
			if (_ateFoodDict.ContainsKey(foodID))
			{
				_ateFoodDict.Remove(foodID);
			}
		}

		/// <summary>
		/// Ids without a placed random object are skipped, and this also skips fixed foods.
		/// </summary>
		public void RemoveFoods(LuaInterface.LuaTable foodIDTab)
		{
			double[] foodIDInfoList = foodIDTab.ToArray<double>();
			for (int i = 0; i < foodIDInfoList.Length; ++i)
			{
				int foodID = (int)foodIDInfoList[i];
				if (_foodObjDict.ContainsKey(foodID))
				{
					RemoveFood(foodID);
				}
			}
		}

		public void RemoveFoodsByZoneID(int foodZoneID)
		{
			// Zone ids here are 1-based, so zone 1 is _foodZoneList[0], and an id outside 1 to
			// Length throws before the null check.
			FoodZone fz = _foodZoneList[foodZoneID - 1];
			if (null != fz)
			{
				fz.ClearLoadingFoods();
				_tmpIDList.Clear();

                // Ids are copied into _tmpIDList first, so the zone's dictionary is not being
                // enumerated while RemoveFood works on that zone.
                foreach (var p in fz.foodDict)
                {
                    _tmpIDList.Add(p.Key);
                }
				for (int i = 0; i < _tmpIDList.Count; ++i)
				{
					RemoveFood(_tmpIDList[i]);
				}
			}
			else
			{
				Zero.ZeroEngine.Base.XLogger.Error("can't find the food zone by FoodZoneID = {0}", foodZoneID);
			}
		}

		public void ClearFoods()
		{
			this._stopGeneFoods = true;
			this._clearFoodsCount++;
			// Fixed food objects are destroyed rather than hidden, so the next AddFixedFood for an
			// id instantiates a new object.
			foreach (KeyValuePair<int, Food> kvp in _fixedFoodDict)
			{
				GameObject.Destroy(kvp.Value.gameObject);
			}
			_fixedFoodDict.Clear();

			// When no zones are collected, the random-food tables and eaten marks are left as they
			// are.
			if (null != _foodZoneList && _foodZoneList.Length > 0)
			{
				for (int i = 0; i < _foodZoneList.Length; ++i)
				{
					var fz = _foodZoneList[i];
					fz.ClearFoods();
				}
				_foodZoneDict.Clear();
				_foodObjDict.Clear();
				_ateFoodDict.Clear();
			}
		}

		public GameObject GetFood(int foodID)
		{
			if (_foodObjDict.ContainsKey(foodID))
			{
				return _foodObjDict[foodID];
			}
			return null;
		}

		/// <summary>
		/// An eaten mark lasts until RemoveFood or ClearFoods, and marking the same id twice has no
		/// further effect.
		/// </summary>
		public bool IsAteFood(int foodID)
		{
			return _ateFoodDict.ContainsKey(foodID);
		}

		public void MarkAteFood(int foodID)
		{
			if (!_ateFoodDict.ContainsKey(foodID))
			{
				_ateFoodDict.Add(foodID, true);
			}
		}

		/// <summary>
		/// Integer division. Ids 1 to interval map to zone 0. Ids above interval*count go to the
		/// last zone.
		/// </summary>
		private static int CalRandomFoodZoneID(int foodID, FoodZone[] fzList)
		{
			// For example, with 3 zones the interval is 121000: id 121000 gives 120999 / 121000 =
			// 0, and id 121001 gives 1.
			int interval = RandFoodEndID / fzList.Length;
			int fzID = (foodID - 1) / interval;
			return Mathf.Min(fzID, fzList.Length - 1);
		}

		public static Vector3 CalRandomFoodPos(int foodID, FoodZone[] fzList, out FoodZone fz)
		{
			// The seed is derived from the id alone; for example, id 5 gives 1 + 5 % 363000 = 6.
			int targetSeed = RandFoodBeginID + foodID % (RandFoodEndID - RandFoodBeginID + 1);
			Toolkit.SetRandSeed(targetSeed);
			int fzID = CalRandomFoodZoneID(foodID, fzList);
			fz = fzList[fzID];
			// The offsets are scaled by 1/10000 to about -0.5 to 0.5 in the zone's local space, so
			// the zone's transform sets the spread; TransformPoint returns a world position.
			float x = Toolkit.RandRange(-5000, 5000) / 10000f;
			float z = Toolkit.RandRange(-5000, 5000) / 10000f;
			Vector3 foodLocalPos = new Vector3(x, 0.5f, z);
			foodLocalPos = fz.gameObject.transform.TransformPoint(foodLocalPos);
			return foodLocalPos;
		}

		/// <summary>
		/// Food components from the map prefab, keyed by id; they act as templates for
		/// AddFixedFood.
		/// </summary>
		private Dictionary<int, Food> _fixedFoodConfDict = new Dictionary<int, Food>();

		/// <summary>
		/// Runtime copies of fixed foods, which are kept while hidden.
		/// </summary>
		private Dictionary<int, Food> _fixedFoodDict = new Dictionary<int, Food>();

		/// <summary>
		/// Holds random food ids only; an entry is added together with its _foodObjDict entry and
		/// removed together with it.
		/// </summary>
		private Dictionary<int, FoodZone> _foodZoneDict = new Dictionary<int, FoodZone>();

		private Dictionary<int, GameObject> _foodObjDict = new Dictionary<int, GameObject>();

		private FoodZone[] _foodZoneList = null;

		private Dictionary<int, bool> _ateFoodDict = new Dictionary<int, bool>();

		/// <summary>
		/// Pool of AddFoodParams with a capacity of 100.
		/// </summary>
		private InstListPool<AddFoodParams> _afpPool = new InstListPool<AddFoodParams>(100);

		private Transform _runtimeFoodsRoot = null;
		private Transform _runtimeFixedFoodsRoot = null;
		private Transform _runtimeRandomFoodsRoot = null;

		private List<int> _tmpIDList = new List<int>(500);

		private bool _stopGeneFoods = false;
		private int _clearFoodsCount = 0;
	}
}
