// Stand-in for Unity's renderers and meshes (engine not available): nothing is drawn. Renderers keep
// their materials (`material` makes a per-renderer copy on first read, as in Unity), sorting and
// world bounds (from the MeshFilter's mesh or the sprite); isVisible tests those bounds against the
// view volume of the enabled cameras that see the object's layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// isVisible is worked out afresh on every read from the current cameras and bounds, unlike
    /// Unity, where it reports whether the renderer was actually drawn by some camera.
    /// </summary>
    public class Renderer : Component
    {
        bool enabledFlag = true;

        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial { get; set; }
        // The renderer's own copy of its material, made on first read.
        public Material material
        {
            get
            {
                var m = sharedMaterial;
                if (m == null || m.instanceOwner == this) return m;
                var copy = new Material(m) { name = m.name + " (Instance)" };
                copy.instanceOwner = this;
                sharedMaterial = copy;
                return copy;
            }
            set { sharedMaterial = value; }
        }

        internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }
        public Bounds bounds { get { return Shape.TransformBounds(transform, LocalBounds); } }

        public bool isVisible
        {
            get
            {
                if (!enabledFlag || destroyed || !gameObject.activeInHierarchy) return false;
                var b = bounds;
                foreach (var cam in Camera.EnabledCameras)
                    if ((cam.cullingMask & (1 << gameObject.layer)) != 0 && cam.Sees(b)) return true;
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
        internal override Bounds LocalBounds
        {
            get
            {
                var mf = gameObject.GetComponent<MeshFilter>();
                return mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : base.LocalBounds;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        internal override Bounds LocalBounds { get { return sprite != null ? sprite.bounds : base.LocalBounds; } }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); } }
        public Bounds bounds { get; set; }
        public void RecalculateBounds()
        {
            if (verts.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            var b = new Bounds(verts[0], Vector3.zero);
            foreach (var v in verts) b.Encapsulate(v);
            bounds = b;
        }
    }

    // What GameObject.CreatePrimitive gives an object besides its MeshRenderer: a MeshFilter whose
    // mesh has the primitive's size, and the primitive's collider.
    internal static class PrimitiveParts
    {
        internal static void Add(GameObject go, PrimitiveType type)
        {
            Vector3 size;
            switch (type)
            {
                case PrimitiveType.Plane: size = new Vector3(10f, 0f, 10f); break;
                case PrimitiveType.Quad: size = new Vector3(1f, 1f, 0f); break;
                case PrimitiveType.Capsule: case PrimitiveType.Cylinder: size = new Vector3(1f, 2f, 1f); break;
                default: size = Vector3.one; break;
            }
            var mesh = new Mesh { name = type.ToString() };
            var h = size * 0.5f;
            // The mesh holds only the two opposite corners of the primitive's box, which is enough
            // for its bounds; Unity's primitive meshes carry full vertex, normal and triangle
            // data.
            mesh.vertices = new[] { new Vector3(-h.x, -h.y, -h.z), new Vector3(h.x, h.y, h.z) };
            if (go.GetComponent<MeshFilter>() == null) go.AddComponent<MeshFilter>().sharedMesh = mesh;
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule: case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
                default: go.AddComponent<MeshCollider>().sharedMesh = mesh; break;
            }
        }
    }

    public class LightmapData
    {
        public Texture2D lightmapLight { get; set; }
    }

    public static class LightmapSettings
    {
        static LightmapData[] maps = new LightmapData[0];
        public static LightmapData[] lightmaps { get { return (LightmapData[])maps.Clone(); } set { maps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone(); } }
    }

    public static class StaticBatchingUtility
    {
        // Batching only changes how things are drawn, and nothing is drawn here.
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// Both sphere calls draw nothing here; in Unity they draw in the Scene view when called
        /// from gizmo callbacks.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
