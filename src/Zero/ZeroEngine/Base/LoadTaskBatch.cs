/*
 * Queues resource load requests by priority and merges repeated requests for the same path into
 * one task. PushTask enqueues a TaskState only for the first request on a path. Later requests
 * join that path's TaskSetState, which can raise its RIContentType and turn on caching. PopTask
 * hands out the next live task. CancelTask removes callbacks and can mark a task dead.
 * PopTaskSetState collects every merged request once the resource arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zero.ZeroEngine.Base
{
	public class LoadTaskBatch
	{
		#region 私有类

		//TaskState
		class TaskState
		{
			/// <summary>
			/// isNeedLoad turns false when every request is cancelled, so PopTask skips the queued
			/// entry. isPopTask records that PopTask has already handed this task out.
			/// </summary>
			public LoadParam loadParam;
			public bool isUpRICTypeLoad;
			public bool isNeedLoad;
			public bool isPopTask;

			public TaskState(LoadParam lp, bool isUpRICType)
			{
				loadParam = lp;
				isUpRICTypeLoad = isUpRICType;
				isNeedLoad = true;
				isPopTask = false;
			}
		}

		//TaskSetState
		class TaskSetState
		{
			/// <summary>
			/// pTS is the queued task shared with _taskFlow, so flags set through it are seen when
			/// the queue is drained.
			/// </summary>
			public TaskState pTS;
			public RIContentType curUpestRICType;
			public bool isNeedCache;
			public List<LoadParam> reqs;

			public TaskSetState(TaskState p, LoadParam lp)
			{
				pTS = p;
				curUpestRICType = lp.ricType;
				isNeedCache = lp.isNeedCache;
				reqs = new List<LoadParam>() {lp};
			}
		}
		#endregion

		//TaskFlow数组
		private Queue<TaskState>[] _taskFlow;
		//TaskSetState数组
		private Dictionary<string, TaskSetState> _taskSets = new Dictionary<string, TaskSetState>();

		public LoadTaskBatch()
		{
			// One queue per priority, indexed by (int)loadParam.loadPrior, so that cast must yield
			// 0, 1 or 2.
			_taskFlow = new Queue<TaskState>[3];
			for(int i = 0; i < 3; ++i)
				_taskFlow[i] = new Queue<TaskState>();
		}

		/// <summary>
		///     主线程往队列中加入资源请求
		/// </summary>
		public void PushTask(LoadParam loadParam, bool isUpRICType = false)
		{
			TaskSetState tss = null;
			_taskSets.TryGetValue(loadParam.resPath, out tss);
			//处理,已经在Pop中正式被拉资源的状态
			if(tss != null)
			{
				tss.reqs.Add(loadParam);
				if(tss.curUpestRICType < loadParam.ricType)
				{
					tss.curUpestRICType = loadParam.ricType;
					XLogger.Warning("<color=red> {0} need up RICType({1}->{2}) </color>", loadParam.resPath, tss.curUpestRICType, loadParam.ricType);
				}
				if(loadParam.isNeedCache)
				{
					tss.isNeedCache = true;
				}
			}
			else
			{
				TaskState ts = new TaskState(loadParam, isUpRICType);
				_taskFlow[(int)loadParam.loadPrior].Enqueue(ts);
				tss = new TaskSetState(ts, loadParam);
				_taskSets.Add(loadParam.resPath, tss);
			}
		}

		/// <summary>
		///     后台线程从队列中取出资源请求
		/// </summary>
		public TaskInfo PopTask()
		{
			// Queue 0 is fully drained before queue 1 is read. Dead entries (isNeedLoad false) are
			// discarded without being returned, and null means no work is left.
			for(int i = 0; i < 3; ++i)
			{
				while(_taskFlow[i].Count > 0)
				{
					TaskState ts = _taskFlow[i].Dequeue();
					if(ts.isNeedLoad)
					{
						ts.isPopTask = true;
						return new TaskInfo(ts.loadParam, ts.isUpRICTypeLoad);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 主线程取消执行中的任务
		/// 任务取消后，如果该任务被反复请求，则
		/// 取消会导致PopTaskSetState(string resPath)拿不到任何回调
		/// 当资源第一次拿到时，不会执行任何回调
		/// </summary>
		public void CancelTask(string resPath, ResManager.LoadFinished onLoaded)
		{
			TaskSetState tss = null;
			_taskSets.TryGetValue(resPath, out tss);
			if(tss != null)
			{
				if(tss.reqs != null)
				{
					List<LoadParam> reqs = tss.reqs;
					List<int> needRemoveIndexes = new List<int>();
					int loadParamCnt = reqs.Count;
					int loadParamIdx;
					for(loadParamIdx = 0; loadParamIdx < loadParamCnt; ++loadParamIdx)
					{
						// Callbacks are compared by delegate equality, so every request using the
						// same method on the same target is removed.
						if(reqs[loadParamIdx].onLoaded == onLoaded)
						{
							needRemoveIndexes.Add(loadParamIdx);
						}
					}
					//删除
					int needRemoveLength = needRemoveIndexes.Count;
					// Indexes are removed from highest to lowest so earlier indexes stay valid.
					for(int needRemoveIdx = needRemoveLength - 1; needRemoveIdx >= 0; --needRemoveIdx)
					{
						reqs.RemoveAt(needRemoveIndexes[needRemoveIdx]);
					}
					//如果没有请求了
					if(reqs.Count == 0)
					{
						tss.pTS.isNeedLoad = false;
						// A task that was already popped keeps its set entry, because
						// PopTaskSetState will remove it when the load returns. A task still only
						// queued is dropped here.
						if(tss.pTS.isPopTask == false)
						{
							_taskSets.Remove(resPath);
						}
						ResUpRICTLoadHelper.Instance().EndUpRICTLoadTask(resPath);
					}
					if(loadParamIdx == 0 || needRemoveLength == 0)
					{
						XLogger.Warning("CancelTask not in TaskData!({0}:{1} - {2}/{3})", resPath, onLoaded, loadParamIdx, needRemoveLength);
					}
					if(needRemoveLength > 1)
					{	// !!! 允许将对同一资源的多次获取一次全部回调掉
						XLogger.Warning("CancelTask cancel {0}TaskData!({1}:{2})", needRemoveLength, resPath, onLoaded);
					}
				}
				else
				{
					XLogger.Error("_taskSets Data error!({0}:{1})", resPath, onLoaded);
				}
			}
			else
			{
				XLogger.Warning("CancelTask not in Task!({0}:{1})", resPath, onLoaded);
			}
		}

		public RIContentType GetCurUpestRICType(string resPath)
		{
			TaskSetState tss = null;
			if(_taskSets.TryGetValue(resPath, out tss))
			{
				return tss.curUpestRICType;
			}
			else
			{
				XLogger.Error("{0} not exist in TaskSetState!, return RIContentType.RICT_UNDEFINE", resPath);
				return RIContentType.RICT_UNDEFINE;
			}
		}

		/// <summary>
		/// 任务拿回资源时，对请求进行一次整理
		/// 不允许同时修改_taskSets, 但允许同时读取并修改resItem内容
		/// </summary>
		public TaskSetInfo PopTaskSetState(string resPath)
		{
			// With no entry for the path, the result is isNeedCache false and reqs null. After a
			// successful call the path is free, so the next PushTask for it starts a new task.
			TaskSetInfo tsi = new TaskSetInfo(false, null);
			TaskSetState tss = null;
			if(_taskSets.TryGetValue(resPath, out tss))
			{
				_taskSets.Remove(resPath);
				tsi.isNeedCache = tss.isNeedCache;
				tsi.reqs = tss.reqs;
			}
			return tsi;
		}
	}
}
