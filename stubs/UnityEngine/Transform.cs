// Stand-in for UnityEngine.Transform (engine not available): the hierarchy with local and world position,
// rotation (kept normalized) and scale, Find by path, sibling order.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTf;
        Quaternion localRot = Quaternion.identity;
        public virtual Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get { return localRot; } set { localRot = Quaternion.Normalize(value); } }
        public Vector3 localScale { get; set; } = Vector3.one;

        internal override void OnCloned() { children = new List<Transform>(); parentTf = null; }

        internal void CopyTransform(Transform src)
        {
            parentTf = src.parentTf; children = src.children;
            localPosition = src.localPosition; localRotation = src.localRotation; localScale = src.localScale;
            if (parentTf != null) parentTf.children[parentTf.children.IndexOf(src)] = this;
            foreach (var c in children) c.parentTf = this;
        }

        public Transform parent { get { return parentTf; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.parentTf != null) t = t.parentTf; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position; var rot = rotation; var scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            Detach();
            // Nothing here stops p from being this transform or one of its descendants, a parent
            // that Unity rejects.
            if (p != null) AttachTo(p);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (!wasActive && nowActive) gameObject.ActivateTree();
            else if (wasActive && !nowActive) gameObject.DeactivateTree();
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        internal void AttachTo(Transform p)
        {
            parentTf = p;
            p.children.Add(this);
            gameObject.SetRoot(false);
        }
        internal void Detach()
        {
            if (parentTf != null) parentTf.children.Remove(this);
            parentTf = null;
            if (!gameObject.destroyed) gameObject.SetRoot(true);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                Transform hit = null;
                foreach (var c in t.children) if (c.name == part) { hit = c; break; }
                if (hit == null) return null;
                t = hit;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentTf) if (t == p) return true; return false; }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, while Unity reorders root objects within the
            // scene.
            if (parentTf == null) return;
            var list = parentTf.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public Vector3 position
        {
            get { return parentTf == null ? localPosition : parentTf.TransformPoint(localPosition); }
            set { localPosition = parentTf == null ? value : parentTf.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTf == null ? localRotation : parentTf.rotation * localRotation; }
            set { localRotation = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentTf == null ? localScale : Vector3.Scale(parentTf.lossyScale, localScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTf == null ? local : parentTf.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var inParent = parentTf == null ? p : parentTf.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var dir = worldPosition - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
        }
    }
}
