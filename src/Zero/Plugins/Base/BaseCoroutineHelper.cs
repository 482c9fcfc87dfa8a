/*
 * Keeps a lazily made single instance that starts coroutines through CoroutineMgr and records each
 * one in _groups under a group name. StopCoroutine can then stop a coroutine only through the
 * group it was started in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zero.Plugins.Base
{
    /// <summary>
    /// Runs coroutines in named groups (one group a subsystem, such as the resource loader), so a
    /// subsystem can stop the ones it started.
    /// </summary>
    public class BaseCoroutineHelper
    {
        private static BaseCoroutineHelper _instance;
        private readonly Dictionary<string, List<Coroutine>> _groups = new Dictionary<string, List<Coroutine>>();

        public static BaseCoroutineHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BaseCoroutineHelper();
                }
                return _instance;
            }
        }

        public Coroutine StartCoroutine(string name, IEnumerator routine)
        {
            List<Coroutine> group;
            if (!_groups.TryGetValue(name, out group))
            {
                group = new List<Coroutine>();
                // A name seen for the first time gets its list here. Names are never removed, so
                // the lists persist for the whole run.
                _groups[name] = group;
            }
            Coroutine coroutine = CoroutineMgr.instance.StartCorountine(routine);
            group.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(string name, Coroutine coroutine)
        {
            List<Coroutine> group;
            // Stopping needs both the name and a successful Remove, so a coroutine from another
            // group, or one already stopped here, is left alone.
            if (_groups.TryGetValue(name, out group) && group.Remove(coroutine))
            {
                CoroutineMgr.instance.StopCoroutines(coroutine);
            }
        }
    }
}
