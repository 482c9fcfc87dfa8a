/*
 * Values passed between LoadTaskBatch and its callers: one task to load, and the merged requests
 * collected when its resource returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zero.ZeroEngine.Base
{
	public class TaskInfo
	{
		public LoadParam loadParam;
		public bool isUpRICTypeLoad;

		public TaskInfo(LoadParam lp, bool isUpRICType)
		{
			this.loadParam = lp;
			this.isUpRICTypeLoad = isUpRICType;
		}
	}

	/// <summary>
	/// TaskSetInfo is a struct, so copies are independent; Reset clears only the copy it is called
	/// on.
	/// </summary>
	public struct TaskSetInfo
	{
		public bool isNeedCache;
		public List<LoadParam> reqs;

		public TaskSetInfo(bool nc, List<LoadParam> l)
		{
			isNeedCache = nc;
			reqs = l;
		}

		public void Reset()
		{
			isNeedCache = false;
			reqs = null;
		}
	}
}
