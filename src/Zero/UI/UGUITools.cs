using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Zero.UI
{
    /// <summary>
    /// Static helpers for the UGUI layer that Lua and the UI code share: sounds, child objects and
    /// their layers, components found by name, small files under the persistent data folder, and a
    /// number tween for Lua.
    /// </summary>
    public static class UGUITools
    {
        private const string SOUND_VOLUME_KEY = "UGUITools.soundVolume";

        /// <summary>
        /// Volume (0-1) that every PlaySound is scaled by; it is kept in PlayerPrefs.
        /// </summary>
        public static float soundVolume
        {
            get { return PlayerPrefs.GetFloat(SOUND_VOLUME_KEY, 1f); }
            set { PlayerPrefs.SetFloat(SOUND_VOLUME_KEY, Mathf.Clamp01(value)); }
        }

        /// <summary>
        /// Whether Save and Load can reach the persistent data folder (it exists or can be made).
        /// </summary>
        public static bool fileAccess
        {
            get
            {
                try
                {
                    Directory.CreateDirectory(Application.persistentDataPath);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The system copy buffer.
        /// </summary>
        public static string clipboard
        {
            get { return GUIUtility.systemCopyBuffer; }
            set { GUIUtility.systemCopyBuffer = value; }
        }

        public static AudioSource PlaySound(AudioClip clip)
        {
            return PlaySound(clip, 1f, 1f);
        }

        public static AudioSource PlaySound(AudioClip clip, float volume)
        {
            return PlaySound(clip, volume, 1f);
        }

        /// <summary>
        /// Plays the clip on an AudioSource beside the scene's AudioListener (the main camera gets
        /// one if there is none). Nothing plays, and null is returned, without a clip, a listener
        /// or an audible volume.
        /// </summary>
        public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
        {
            volume *= soundVolume;
            if (clip == null || volume <= 0.01f)
            {
                return null;
            }
            AudioListener listener = UnityEngine.Object.FindObjectOfType<AudioListener>();
            if (listener == null)
            {
                Camera cam = Camera.main;
                if (cam == null)
                {
                    return null;
                }
                listener = cam.gameObject.AddComponent<AudioListener>();
            }
            AudioSource source = listener.GetComponent<AudioSource>();
            if (source == null)
            {
                source = listener.gameObject.AddComponent<AudioSource>();
            }
            source.playOnAwake = false;
            source.loop = false;
            source.pitch = pitch;
            source.volume = volume;
            source.clip = clip;
            source.Play();
            return source;
        }

        /// <summary>
        /// Whether the behaviour is enabled on an object that is active in the hierarchy.
        /// </summary>
        public static bool GetActive(Behaviour mb)
        {
            return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// The object's class name without its namespace, or "Null".
        /// </summary>
        public static string GetTypeName(UnityEngine.Object obj)
        {
            return obj == null ? "Null" : obj.GetType().Name;
        }

        /// <summary>
        /// A new empty object under parent, on parent's layer, at its local origin.
        /// </summary>
        public static GameObject AddChild(GameObject parent)
        {
            return AddChild(parent, true);
        }

        /// <summary>
        /// The undo flag is an editor matter; at run time the child is made the same way.
        /// </summary>
        public static GameObject AddChild(GameObject parent, bool undo)
        {
            GameObject go = new GameObject();
            if (parent != null)
            {
                go.layer = parent.layer;
                Reparent(go.transform, parent.transform);
            }
            return go;
        }

        /// <summary>
        /// A copy of prefab under parent, keeping the prefab's name, local placement and layer
        /// taken from parent.
        /// </summary>
        public static GameObject AddChild(GameObject parent, GameObject prefab)
        {
            GameObject go = UnityEngine.Object.Instantiate(prefab);
            go.name = prefab.name;
            if (parent != null)
            {
                Transform t = go.transform;
                t.SetParent(parent.transform, false);
                t.localPosition = prefab.transform.localPosition;
                t.localRotation = prefab.transform.localRotation;
                t.localScale = prefab.transform.localScale;
                SetLayer(go, parent.layer);
            }
            return go;
        }

        /// <summary>
        /// A copy of go beside it (same parent, name and local placement).
        /// </summary>
        public static GameObject SimpleClone(GameObject go)
        {
            Transform src = go.transform;
            GameObject clone = UnityEngine.Object.Instantiate(go, src.parent, false);
            clone.name = go.name;
            clone.transform.localPosition = src.localPosition;
            clone.transform.localRotation = src.localRotation;
            clone.transform.localScale = src.localScale;
            return clone;
        }

        /// <summary>
        /// Puts every object below t (not t itself) on the layer.
        /// </summary>
        public static void SetChildLayer(Transform t, int layer)
        {
            for (int i = 0; i < t.childCount; ++i)
            {
                Transform child = t.GetChild(i);
                child.gameObject.layer = layer;
                SetChildLayer(child, layer);
            }
        }

        /// <summary>
        /// A child object of go showing the sprite with the material, sized to the sprite.
        /// </summary>
        public static Image AddSprite(GameObject go, Sprite sprite, Material mat)
        {
            GameObject child = AddChild(go);
            child.name = sprite != null ? sprite.name : "Image";
            child.AddComponent<RectTransform>();
            Image img = child.AddComponent<Image>();
            img.sprite = sprite;
            img.material = mat;
            if (sprite != null)
            {
                img.SetNativeSize();
            }
            return img;
        }

        /// <summary>
        /// The topmost object above go (go itself when it has no parent).
        /// </summary>
        public static GameObject GetRoot(GameObject go)
        {
            return go.transform.root.gameObject;
        }

        /// <summary>
        /// The component of that class name on go, added when go has none.
        /// </summary>
        public static Component AddMissingComponent(GameObject go, string typeName)
        {
            Component c = go.GetComponent(typeName);
            if (c != null)
            {
                return c;
            }
            Type t = GetTypeByFirstpass(typeName);
            return t == null ? null : go.AddComponent(t);
        }

        /// <summary>
        /// The component class of that name (full or short) from the loaded assemblies, the game's
        /// plug-ins ("firstpass") included; null when there is none.
        /// </summary>
        public static Type GetTypeByFirstpass(string typeName)
        {
            Type found = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(typeName, false);
                if (t != null)
                {
                    return t;
                }
                if (found != null)
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (var type in types)
                {
                    if (type != null && type.Name == typeName && typeof(Component).IsAssignableFrom(type))
                    {
                        found = type;
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Destroys obj at the end of the frame; an object is first taken off its parent so that
        /// the parent's children no longer list it.
        /// </summary>
        public static void Destroy(UnityEngine.Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.SetParent(null, false);
            }
            UnityEngine.Object.Destroy(obj);
        }

        public static void DestroyImmediate(UnityEngine.Object obj)
        {
            if (obj != null)
            {
                UnityEngine.Object.DestroyImmediate(obj);
            }
        }

        /// <summary>
        /// Sets the RectTransform's size (its sizeDelta).
        /// </summary>
        public static void SetRectTransSize(GameObject go, int width, int height)
        {
            RectTransform rt = go.GetComponent<RectTransform>();
            if (rt != null)
            {
                rt.sizeDelta = new Vector2(width, height);
            }
        }

        /// <summary>
        /// Today's day of the week, 0 for Sunday to 6 for Saturday.
        /// </summary>
        public static int GetDayOfWeek()
        {
            return (int)DateTime.Now.DayOfWeek;
        }

        /// <summary>
        /// Whether child is parent or lies below it.
        /// </summary>
        public static bool IsChild(Transform parent, Transform child)
        {
            if (parent == null || child == null)
            {
                return false;
            }
            for (Transform t = child; t != null; t = t.parent)
            {
                if (t == parent)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Puts go and every object below it on the layer.
        /// </summary>
        public static void SetLayer(GameObject go, int layer)
        {
            go.layer = layer;
            SetChildLayer(go.transform, layer);
        }

        /// <summary>
        /// Like SetLayer, but objects on ignoreLayer keep it (their children are still set).
        /// </summary>
        public static void SetLayerWithIgnore(GameObject go, int layer, int ignoreLayer)
        {
            if (go.layer != ignoreLayer)
            {
                go.layer = layer;
            }
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; ++i)
            {
                SetLayerWithIgnore(t.GetChild(i).gameObject, layer, ignoreLayer);
            }
        }

        public static Vector3 Round(Vector3 v)
        {
            return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
        }

        /// <summary>
        /// Writes the bytes to the file of that name in the persistent data folder; null bytes
        /// delete it. False when the folder cannot be reached or the write fails.
        /// </summary>
        public static bool Save(string fileName, byte[] bytes)
        {
            if (!fileAccess)
            {
                return false;
            }
            string path = Path.Combine(Application.persistentDataPath, fileName);
            try
            {
                if (bytes == null)
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    return true;
                }
                File.WriteAllBytes(path, bytes);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The bytes of the file of that name in the persistent data folder, or null.
        /// </summary>
        public static byte[] Load(string fileName)
        {
            if (!fileAccess)
            {
                return null;
            }
            string path = Path.Combine(Application.persistentDataPath, fileName);
            return FileHelper.ReadBinFile(path);
        }

        /// <summary>
        /// The colour with its rgb premultiplied by its alpha.
        /// </summary>
        public static Color ApplyPMA(Color c)
        {
            if (c.a != 1f)
            {
                c.r *= c.a;
                c.g *= c.a;
                c.b *= c.a;
            }
            return c;
        }

        /// <summary>
        /// The first object named name below go (searching depth first, inactive ones too), or
        /// null.
        /// </summary>
        public static GameObject GetChildByName(string name, GameObject go)
        {
            Transform t = FindDeep(go.transform, name);
            return t == null ? null : t.gameObject;
        }

        /// <summary>
        /// Adds to list (a new one when null) every inactive object named name below root, and
        /// returns it.
        /// </summary>
        public static List<Transform> GetInactiveChild(string name, Transform root, List<Transform> list)
        {
            if (list == null)
            {
                list = new List<Transform>();
            }
            for (int i = 0; i < root.childCount; ++i)
            {
                Transform child = root.GetChild(i);
                if (child.name == name && !child.gameObject.activeSelf)
                {
                    list.Add(child);
                }
                GetInactiveChild(name, child, list);
            }
            return list;
        }

        /// <summary>
        /// The component of class typeName on the object at path below go ("" for go itself).
        /// </summary>
        public static Component GetComponent(string path, string typeName, GameObject go)
        {
            Transform t = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
            return t == null ? null : t.gameObject.GetComponent(typeName);
        }

        /// <summary>
        /// A name for a callback: the class of obj and the method, as "Class/method".
        /// </summary>
        public static string GetFuncName(object obj, string method)
        {
            if (obj == null)
            {
                return "<null>";
            }
            string type = obj.GetType().Name;
            return string.IsNullOrEmpty(method) ? type : type + "/" + method;
        }

        /// <summary>
        /// The component of class typeName on the first object named name below go (searching
        /// depth first), or null.
        /// </summary>
        public static Component FindInChild(string name, GameObject go, string typeName)
        {
            Transform t = FindDeep(go.transform, name);
            return t == null ? null : t.gameObject.GetComponent(typeName);
        }

        /// <summary>
        /// Lays out go's layout group (and what it holds) at once, after its children changed.
        /// </summary>
        public static void UpdateVerticalLayeroutGroup(GameObject go)
        {
            RectTransform rt = go.GetComponent<RectTransform>();
            if (rt != null)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
            }
        }

        /// <summary>
        /// The object at path ("a/b") below go, or null.
        /// </summary>
        public static GameObject FindChild(GameObject go, string path)
        {
            Transform t = go.transform.Find(path);
            return t == null ? null : t.gameObject;
        }

        /// <summary>
        /// Tweens a Lua number from its current value to endValue over duration seconds; DOTween
        /// tweens floats, so the value goes through float.
        /// </summary>
        public static void To(DOGetter<double> getter, DOSetter<double> setter, double endValue, double duration)
        {
            DOTween.To(() => (float)getter(), x => setter(x), (float)endValue, (float)duration);
        }

        private static void Reparent(Transform t, Transform parent)
        {
            t.SetParent(parent, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }

        private static Transform FindDeep(Transform t, string name)
        {
            for (int i = 0; i < t.childCount; ++i)
            {
                Transform child = t.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindDeep(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
