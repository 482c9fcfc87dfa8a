/*
 * Keeps per-type caches of reusable IPoolItem objects behind a lazily created singleton. PutObject
 * calls Release on an object and files it into the ObjectPool for its static type T, wrapped in a
 * recycled PoolItem record; that pool is created on the first put. GetObject<T> takes the oldest
 * entry back and calls Reset with the caller's arguments. Each entry has a dispose mode: Tick
 * drops InTime entries once their time has passed, and SceneChange drops ChangeScene entries. When
 * an entry leaves a pool, its PoolItem wrapper goes back to a shared static list for reuse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager
{
    #region Singleton

    private static ObjectPoolManager gInstance = null; // Singleton instance

    public static ObjectPoolManager Instance
    {
        get
        {
            // Created on the first read of Instance.
            return gInstance ?? (gInstance = new ObjectPoolManager());
        }
    }

    #endregion

    public void Init()
    {
    }

    private bool OnTick()
    {
        foreach (var kvp in gPoolTypeDic)
        {
            kvp.Value.Tick();
        }

        return true;
    }

    private void SceneChangeStartHandler(int sceneID)
    {
        foreach (var kvp in gPoolTypeDic)
        {
            kvp.Value.SceneChange();
        }
    }

    /// <summary>
    /// Keyed by the generic argument T at the call site, not by the object's runtime type. An item
    /// put as a base type and asked for as a derived type is looked up in different pools.
    /// </summary>
    private Dictionary<Type, ObjectPool> gPoolTypeDic = new Dictionary<Type, ObjectPool>();

    public IPoolItem GetObject<T>(params object[] pList) where T : IPoolItem
    {
        IPoolItem temp = null;
        Type t = typeof(T);
        ObjectPool pool;
        this.gPoolTypeDic.TryGetValue(t, out pool);
        // Pools are only created by PutObject, so asking for a type that was never put returns
        // null instead of creating a pool.
        if (pool == null)
        {
            return null;
        }

        temp = pool.GetObject();
        if (temp != null)
        {
            // Reset gets the caller's params array only when an object was found. A null return
            // means the caller must build its own object.
            temp.Reset(pList);
        }

        return temp;
    }

    public void PutObject<T>(T obj, DisposeType disposeType, float disposeInSecond) where T : IPoolItem
    {
        Type t = typeof(T);
        ObjectPool pool;
        this.gPoolTypeDic.TryGetValue(t, out pool);
        if (pool == null)
        {
            pool = ObjectPool.CreateObjectPool<T>();
            this.gPoolTypeDic[t] = pool;
        }

        // Release runs before the pool's capacity check, so the object is released even when the
        // pool is full and does not keep it.
        obj.Release();
        pool.PutObject(obj, disposeType, disposeInSecond);
    }

    public void PutObject<T>(T obj) where T : IPoolItem
    {
        Type t = typeof(T);
        ObjectPool pool;
        this.gPoolTypeDic.TryGetValue(t, out pool);
        if (pool == null)
        {
            pool = ObjectPool.CreateObjectPool<T>();
            this.gPoolTypeDic[t] = pool;
        }

        obj.Release();
        // Without a mode the item is stored as UserDispose with no delay. Neither Tick nor
        // SceneChange ever removes it, so it leaves only through GetObject.
        pool.PutObject(obj, DisposeType.UserDispose, 0);
    }
}

class ObjectPool
{
    private Type gPoolType;
    /// <summary>
    /// Holds every stored entry. InTime entries are also in gInTimeDisposeItemList, and RemoveItem
    /// takes an entry out of both lists.
    /// </summary>
    private List<PoolItem> gItemList = new List<PoolItem>();
    private List<PoolItem> gInTimeDisposeItemList = new List<PoolItem>();

    private int gCapacity;
    public int CurSize { get { return this.gItemList.Count; } }

    #region Constructor

    public ObjectPool(Type t, int capacity)
    {
        this.gPoolType = t;
        this.gCapacity = capacity;
    }

    #endregion

    #region Function

    public IPoolItem GetObject()
    {
        if (this.gItemList.Count > 0)
        {
            // Takes the oldest entry at index 0, first in first out. The object is read before
            // RemoveItem because that call clears the wrapper and recycles it.
            PoolItem item = this.gItemList[0];
            IPoolItem obj = item.CacheObject;
            this.RemoveItem(item);
            return obj;
        }

        return null;
    }

    public void PutObject(IPoolItem obj, DisposeType disposeType = DisposeType.UserDispose, float disposInSecond = 0)
    {
        // A full pool silently drops the object: with capacity 50, the 51st put returns here and
        // the object is not kept.
        if (this.gItemList.Count >= this.gCapacity || CheckHasSame(obj))
        {
            return;
        }

        PoolItem item = PoolItem.GetPoolItem();
        item.InitItem(obj, gPoolType, disposeType, disposInSecond);
        this.gItemList.Add(item);
        if (disposeType == DisposeType.InTime)
        {
            this.gInTimeDisposeItemList.Add(item);
        }
    }

    private bool CheckHasSame(IPoolItem obj)
    {
        return false;
    }

    public void Tick()
    {
        int count = this.gInTimeDisposeItemList.Count;
        // Walks backwards so that removing an entry does not shift the indexes still to be
        // visited.
        for (int i = count - 1; i >= 0; --i)
        {
            PoolItem item = this.gInTimeDisposeItemList[i];
            if (item.CacheObject == null)
            {
                this.RemoveItem(this.gInTimeDisposeItemList[i]);
            }

            if (item.CanTimeDispose())
            {
                this.RemoveItem(this.gInTimeDisposeItemList[i]);
            }
        }
    }

    private void RemoveItem(PoolItem item)
    {
        if (item == null)
            return;

        this.gItemList.Remove(item);
        this.gInTimeDisposeItemList.Remove(item);
        item.Dispose();
        PoolItem.PutPoolItem(item);
    }

    public void SceneChange()
    {
        int count = this.gItemList.Count;
        // Walks backwards for the same reason as Tick. Only ChangeScene entries are removed; all
        // others survive the scene change.
        for (int i = count - 1; i >= 0; --i)
        {
            PoolItem item = this.gItemList[i];
            if (item.DisposeType == DisposeType.ChangeScene)
            {
                this.RemoveItem(this.gItemList[i]);
            }
        }
    }

    #endregion

    public static ObjectPool CreateObjectPool<T>()
    {
        // Types whose name contains LoaderItem get 100 slots, every other type gets 50. The check
        // uses the full name from ToString, so a matching namespace also counts.
        int capacity = 50;
        Type t = typeof(T);
        if (t.ToString().Contains("LoaderItem"))
            capacity = 100; // 缓存多一点
        ObjectPool pool = new ObjectPool(t, capacity);
        return pool;
    }
}

class PoolItem
{
    public IPoolItem CacheObject { get; set; }
    public Type ObjectType { get; set; }
    public float DisposeTime { get; set; }
    public DisposeType DisposeType { get; set; }

    #region Function

    public void InitItem(IPoolItem obj, Type t, DisposeType disposeType, float disposeInSecond)
    {
        this.CacheObject = obj;
        this.ObjectType = t;

        // For InTime a delay of 0 is stored as 0, which never expires. Every other case stores
        // Time.time plus the delay.
        switch (disposeType)
        {
            case DisposeType.InTime:
                this.DisposeTime = disposeInSecond == 0 ? 0 : Time.time + disposeInSecond;
                break;
            default:
                this.DisposeTime = Time.time + disposeInSecond;
                break;
        }

        this.DisposeType = disposeType;
    }

    public bool CanTimeDispose()
    {
        if (this.DisposeType != DisposeType.InTime)
            return false;
        // Example: a put with delay 5 at Time.time 10 stores 15, and this returns false until
        // Time.time reaches 15. A stored 0 always returns false.
        if (this.DisposeTime == 0 || this.DisposeTime > Time.time)
            return false;

        return true;
    }

    public void Reset()
    {
        if (this.CacheObject != null)
            this.CacheObject.Reset();
    }

    public void Release()
    {
        if (this.CacheObject != null)
            this.CacheObject.Release();
    }

    public void Dispose()
    {
        this.CacheObject = null;
        this.ObjectType = null;
        this.DisposeTime = 0;
    }

    #endregion

    #region Cache

    /// <summary>
    /// Shared by every ObjectPool. It has no size limit.
    /// </summary>
    private static List<PoolItem> PoolItemCache = new List<PoolItem>();

    public static PoolItem GetPoolItem()
    {
        PoolItem item;
        if (PoolItemCache.Count > 0)
        {
            item = PoolItemCache[0];
            PoolItemCache.RemoveAt(0);
        }
        else
        {
            item = new PoolItem();
        }

        return item;
    }

    public static void PutPoolItem(PoolItem item)
    {
        // Dispose clears the object, type and time but not DisposeType, which InitItem overwrites
        // on the next use.
        item.Dispose();
        PoolItemCache.Add(item);
    }

    #endregion
}
