/*
 * Runs queued startup tasks one at a time and calls appCallBack once the queue is empty. Init
 * creates a new, empty queue and calls DoTask, which finds nothing to run and fires the callback
 * at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zero.ZeroEngine.Base;
using Zero.UI;

namespace Zero.UI
{
    public class AppFacade
    {
        public static readonly AppFacade instance = new AppFacade();
        public Action appCallBack;
        Queue<Action> _taskQue;
        int _taskCount;

        public AppFacade()
        {
        }

        public void Init()
        {
            _taskQue = new Queue<Action>();
            // Records the queue size right after creation, which is 0 here.
            _taskCount = _taskQue.Count;
            DoTask();
        }

        /// <summary>
        /// Runs only the head of the queue; the next task starts only when OnTaskDone calls DoTask
        /// again.
        /// </summary>
        void DoTask()
        {
            if (_taskQue.Count <= 0)
            {
                if (appCallBack != null)
                {
                    appCallBack();
                }
                return;
            }
            Action task = _taskQue.Dequeue();
            task();
        }

        void OnTaskDone()
        {
            DoTask();
        }
    }
}
