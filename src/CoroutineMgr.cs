using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour, on a hidden object that lives through
/// scene changes. Work handed in from other threads starts on the main thread's next frame.
/// </summary>
public class CoroutineMgr : MonoBehaviour, IMainLoop
{
    private static CoroutineMgr _instance;
    private static int _mainThreadId = Thread.CurrentThread.ManagedThreadId;
    private readonly Queue<System.Action> _pending = new Queue<System.Action>();

    public static CoroutineMgr instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("CoroutineMgr");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<CoroutineMgr>();
            }
            return _instance;
        }
    }

    public static bool IsMainThread
    {
        get { return Thread.CurrentThread.ManagedThreadId == _mainThreadId; }
    }

    public Coroutine StartCorountine(IEnumerator routine)
    {
        return StartCoroutine(routine);
    }

    public void StopCoroutines(Coroutine routine)
    {
        if (routine != null)
        {
            StopCoroutine(routine);
        }
    }

    /// <summary>
    /// Starts the coroutine on the main thread's next frame; safe from any thread.
    /// </summary>
    public void StartOnMainThread(IEnumerator routine)
    {
        Post(() => StartCoroutine(routine));
    }

    public void Post(System.Action action)
    {
        lock (_pending)
        {
            _pending.Enqueue(action);
        }
    }

    void Update()
    {
        System.Action[] actions;
        lock (_pending)
        {
            actions = _pending.ToArray();
            _pending.Clear();
        }
        foreach (System.Action action in actions)
        {
            action();
        }
    }
}
