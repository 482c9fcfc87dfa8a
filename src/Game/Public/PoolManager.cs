/*
 * Static home for the spawn pool dictionary and a shared PoolParent object, plus thin GameObject
 * wrappers.
 */
using System;
using UnityEngine;

namespace Game.Public
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
		public static Transform PoolParent
		{
			get
			{
				// Unity's == also reports destroyed objects as null, so a destroyed parent is
				// recreated; DontDestroyOnLoad keeps it across scene loads.
				if (PoolManager._poolParent == null)
				{
					PoolManager._poolParent = new GameObject("PoolParent");
					UnityEngine.Object.DontDestroyOnLoad(PoolManager._poolParent);
				}
				return PoolManager._poolParent.transform;
			}
		}

		private static GameObject _poolParent;
	}

	public static class PoolManagerUtils
	{
		internal static void SetActive(GameObject obj, bool state)
		{
			obj.SetActive(state);
		}

		internal static bool activeInHierarchy(GameObject obj)
		{
			return obj.activeInHierarchy;
		}
	}
}
