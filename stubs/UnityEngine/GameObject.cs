// Stand-in for UnityEngine.GameObject (engine not available): components, activity, Find by path, the object tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// All objects share one static list of roots, unlike Unity, which keeps roots per loaded
    /// scene; an object marked as an asset is kept out of that list and never counts as active in
    /// the hierarchy.
    /// </summary>
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool activeSelfFlag = true;
        internal bool asset;
        Transform tf;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            bool rect = types.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            tf = rect ? new RectTransform() : new Transform();
            Attach(tf);
            roots.Add(this);
            foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal static IEnumerable<GameObject> AllRoots() { return roots.Where(r => !r.destroyed).ToList(); }
        internal void SetRoot(bool isRoot) { roots.Remove(this); if (isRoot && !asset) roots.Add(this); }
        /// Makes this object a loaded asset (a prefab): outside the scene, its behaviours never run.
        internal void MarkAsset() { asset = true; roots.Remove(this); }

        void Attach(Component c) { c.gameObject = this; c.name = name; components.Add(c); }

        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }
        public override string name { get { return base.name; } set { base.name = value; } }
        /// <summary>
        /// Any integer is accepted as a layer here, while Unity only allows layers 0 to 31 and
        /// reports an error otherwise.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any string is accepted as a tag and CompareTag is a plain string comparison; Unity
        /// rejects tags not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) { return tag == t; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && (tf.parent == null ? !asset : tf.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (!was && now) ActivateTree();
            else if (was && !now) DeactivateTree();
        }

        internal void ActivateTree()
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray()) (c as MonoBehaviour)?.Activate();
            foreach (var child in tf.children.ToArray()) child.gameObject.ActivateTree();
        }

        internal void DeactivateTree()
        {
            foreach (var c in components.ToArray()) (c as MonoBehaviour)?.Deactivate();
            foreach (var child in tf.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.DeactivateTree();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(RectTransform).IsAssignableFrom(type) && !(tf is RectTransform))
            {
                var rt = new RectTransform();
                rt.CopyTransform(tf);
                components.Remove(tf);
                Attach(rt);
                components.Remove(rt);
                components.Insert(0, rt);
                tf = rt;
                return rt;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { req.m_Type0, req.m_Type1 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            var c = (Component)Activator.CreateInstance(type, true);
            InitSerializedFields(c);
            Attach(c);
            if (activeInHierarchy) (c as MonoBehaviour)?.Activate();
            return c;
        }

        /// As Unity's serializer does for a new component: serialized fields of serializable classes, lists,
        /// arrays and strings that the class leaves null are given empty values.
        static void InitSerializedFields(Component c)
        {
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) != null || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return Walk(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return Walk(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        /// <summary>
        /// This overload also returns components from inactive objects on the parent chain, while
        /// Unity's GetComponentInParent without includeInactive skips inactive GameObjects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = tf; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            for (var t = tf; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents(type));
            return list.ToArray();
        }

        IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in tf.children.ToArray())
                foreach (var g in child.gameObject.Walk(includeInactive)) yield return g;
        }

        /// Finds an active object by name or by a path from a root ("URoot/Canvas").
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var parts = name.TrimStart('/').Split('/');
            foreach (var root in AllRoots())
            {
                if (parts.Length > 1 || name.StartsWith("/"))
                {
                    if (root.name != parts[0] || !root.activeInHierarchy) continue;
                    var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else
                {
                    var hit = root.Walk(false).FirstOrDefault(g => g.name == name);
                    if (hit != null) return hit;
                }
            }
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            PrimitiveParts.Add(go, type);
            return go;
        }

        /// Calls the method of that name on every MonoBehaviour of this object (the native SDK's UnitySendMessage contract).
        public void SendMessage(string methodName, object value)
        {
            bool found = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
            {
                var m = EngineLoop.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                found = true;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!found)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)CopyFrom(map);
            typeof(GameObject).GetField("components", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, new List<Component>());
            copy.asset = false;
            copy.SetRoot(true);
            foreach (var c in components)
            {
                var cc = (Component)c.CopyFrom(map);
                cc.gameObject = copy;
                cc.OnCloned();
                copy.components.Add(cc);
                if (c == tf) copy.tf = (Transform)cc;
            }
            foreach (var child in tf.children)
            {
                var childCopy = child.gameObject.CloneTree(map);
                childCopy.tf.AttachTo(copy.tf);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) DeactivateTree();
            // As in Unity, OnDestroy still sees the object whole, and the children go after their
            // parent's OnDestroy, which may still detach them.
            foreach (var c in components.ToArray()) (c as MonoBehaviour)?.Destroyed();
            foreach (var c in components) c.destroyed = true;
            foreach (var child in tf.children.ToArray()) child.gameObject.DestroyNow();
            tf.Detach();
            roots.Remove(this);
            base.DestroyNow();
        }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
