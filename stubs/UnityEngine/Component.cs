// Stand-in for UnityEngine.Component and Behaviour (engine not available).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }

        /// Resets engine-side state after a copy made by Instantiate.
        internal virtual void OnCloned() { }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
            // refuses to destroy a Transform and logs an error.
            if (this is Transform) { gameObject.DestroyNow(); return; }
            (this as MonoBehaviour)?.Deactivate();
            (this as MonoBehaviour)?.Destroyed();
            gameObject.components.Remove(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                var mb = this as MonoBehaviour;
                if (mb == null || gameObject == null || !gameObject.activeInHierarchy) return;
                if (value) mb.Activate(); else mb.Deactivate();
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObject != null && gameObject.activeInHierarchy; } }
    }
}
