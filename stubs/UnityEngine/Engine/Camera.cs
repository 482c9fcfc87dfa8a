// Stand-in for UnityEngine.Camera (engine not available): nothing is drawn, but the projection is real:
// screen, viewport and world points and rays for perspective and orthographic cameras, over the
// target texture's size or the Screen's. Camera.main is the first enabled camera tagged "MainCamera",
// else the first enabled camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();

        public Camera() { all.Add(this); }
        internal override void OnCloned() { all.Add(this); }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        /// <summary>
        /// Read-only in this stub, unlike Unity, where aspect can also be set. It is always pixel
        /// width over pixel height, or 1 when the height is 0.
        /// </summary>
        public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

        static IEnumerable<Camera> Enabled()
        {
            all.RemoveAll(c => c.destroyed);
            return all.FindAll(c => c.isActiveAndEnabled);
        }
        internal static List<Camera> EnabledCameras { get { return new List<Camera>(Enabled()); } }

        /// <summary>
        /// Unity returns null when no enabled camera is tagged "MainCamera"; this stub returns the
        /// first enabled camera in creation order instead.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in Enabled())
                {
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0); } }

        // Camera space: x right, y up, z along the view direction (ignoring the transform's scale).
        internal Vector3 ToCameraSpace(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
        Vector3 FromCameraSpace(Vector3 local) { return transform.position + transform.rotation * local; }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var c = ToCameraSpace(position);
            float hx, hy;
            if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
            else
            {
                float z = Math.Abs(c.z) < 1e-7f ? 1e-7f : c.z;
                hy = z * TanHalf; hx = hy * aspect;
            }
            return new Vector3((c.x / hx + 1f) * 0.5f, (c.y / hy + 1f) * 0.5f, c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float z = position.z, hx, hy;
            if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
            else { hy = z * TanHalf; hx = hy * aspect; }
            return FromCameraSpace(new Vector3((position.x * 2f - 1f) * hx, (position.y * 2f - 1f) * hy, z));
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Ray ViewportPointToRay(Vector3 position)
        {
            var origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var dir = orthographic ? transform.forward : origin - transform.position;
            if (!orthographic && dir.sqrMagnitude < 1e-12f) dir = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position;
            return new Ray(origin, dir);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(new Vector3(position.x / Math.Max(pixelWidth, 1), position.y / Math.Max(pixelHeight, 1), 0f));
        }

        // Whether a world box is at least partly inside this camera's view volume.
        internal bool Sees(Bounds b)
        {
            var mn = b.min; var mx = b.max;
            var pts = new Vector3[8];
            for (int i = 0; i < 8; i++)
                pts[i] = ToCameraSpace(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z));
            float tan = TanHalf, asp = aspect;
            for (int plane = 0; plane < 6; plane++)
            {
                bool allOut = true;
                foreach (var p in pts)
                {
                    float hy = orthographic ? orthographicSize : p.z * tan, hx = hy * asp;
                    bool outside;
                    switch (plane)
                    {
                        case 0: outside = p.z < nearClipPlane; break;
                        case 1: outside = p.z > farClipPlane; break;
                        case 2: outside = p.x > hx; break;
                        case 3: outside = p.x < -hx; break;
                        case 4: outside = p.y > hy; break;
                        default: outside = p.y < -hy; break;
                    }
                    if (!outside) { allOut = false; break; }
                }
                if (allOut) return false;
            }
            return true;
        }
    }
}
