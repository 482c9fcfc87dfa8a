// Stand-in for UnityEngine.Object (engine not available): names, null semantics of destroyed objects,
// Instantiate (deep copy of the object tree and its components; delegates, which the engine does not
// serialize, are not copied) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        int instanceId = nextId++;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return instanceId; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a)) return IsNull(b);
            return !IsNull(b) && ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// The allowDestroyingAssets argument is ignored here, while Unity refuses to destroy an
        /// asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }
        /// <summary>
        /// Does nothing in this stub, while Unity keeps the target's root object alive across scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        internal virtual void DestroyNow() { destroyed = true; }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in GameObject.AllRoots())
            {
                // Passing true lets inactive objects match here, whereas Unity's FindObjectOfType
                // returns only active ones.
                var c = go.GetComponentInChildren(type, true);
                if (c != null) return c;
            }
            return null;
        }

        public static Object Instantiate(Object original) { return CloneObject(original, null, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return CloneObject(original, parent, null, null, instantiateInWorldSpace);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return CloneObject(original, null, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)CloneObject(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }

        static Object CloneObject(Object original, Transform parent, Vector3? pos, Quaternion? rot, bool worldStays = false)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // A shallow member copy, so list and array fields stay shared with the original,
                // whereas Unity gives the clone its own copy of the serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.instanceId = nextId++;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var clone = srcGo.CloneTree(map);
            clone.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component) RemapFields(pair.Value, map);
            if (parent != null) clone.transform.SetParent(parent, worldStays);
            if (pos.HasValue) clone.transform.position = pos.Value;
            if (rot.HasValue) clone.transform.rotation = rot.Value;
            clone.ActivateTree();
            return original is Component ? map[original] : clone;
        }

        internal Object CopyFrom(Dictionary<Object, Object> map)
        {
            var copy = (Object)MemberwiseClone();
            copy.instanceId = nextId++;
            map[this] = copy;
            return copy;
        }

        static void RemapFields(object target, Dictionary<Object, Object> map)
        {
            for (var t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(target);
                    if (v is Delegate) f.SetValue(target, null);
                    else if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out var m)) f.SetValue(target, m);
                    else if (v is Object[] arr)
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out var mi)) copy[i] = mi;
                        f.SetValue(target, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
                        f.SetValue(target, copy);
                    }
                }
            }
        }
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
