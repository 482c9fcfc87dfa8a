// Stand-in for UnityEngine.Canvas, CanvasGroup, CanvasRenderer and ICanvasRaycastFilter (engine not
// available). A root screen-space canvas keeps its rect at the Screen size (divided by scaleFactor),
// and once a frame (LateUpdate) rebuilds the dirty layouts and graphics.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : MonoBehaviour
    {
        float scale = 1f;

        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public float referencePixelsPerUnit { get; set; } = 100f;
        public float scaleFactor
        {
            get { return scale; }
            set { if (value > 0f && value != scale) { scale = value; FitScreen(); } }
        }

        public bool isRootCanvas
        {
            get
            {
                for (var t = transform.parent; t != null; t = t.parent)
                    if (Canvas.OnObject(t.gameObject) != null) return false;
                return true;
            }
        }
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var c = OnObject(t.gameObject);
                    if (c != null) root = c;
                }
                return root;
            }
        }
        // The sorting order that applies: this canvas's own when it overrides or is a root, else its parent's.
        internal int EffectiveSortingOrder
        {
            get
            {
                if (overrideSorting || isRootCanvas) return sortingOrder;
                var p = transform.parent != null ? FindFor(transform.parent) : null;
                return p != null ? p.EffectiveSortingOrder : sortingOrder;
            }
        }

        internal static Canvas OnObject(GameObject go)
        {
            foreach (var c in go.GetComponents<Canvas>()) if (c.isActiveAndEnabled) return c;
            return null;
        }
        // The nearest active canvas at or above t.
        internal static Canvas FindFor(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                var c = OnObject(t.gameObject);
                if (c != null) return c;
            }
            return null;
        }

        void FitScreen()
        {
            if (gameObject == null || renderMode == RenderMode.WorldSpace || !isRootCanvas) return;
            var rt = transform as RectTransform;
            if (rt == null) return;
            var size = new Vector2(Screen.width / scale, Screen.height / scale);
            if (rt.sizeDelta != size) rt.sizeDelta = size;
            rt.pivot = new Vector2(0.5f, 0.5f);
        }

        void OnEnable() { FitScreen(); }
        void LateUpdate() { FitScreen(); CanvasUpdateRegistry.PerformUpdate(); }
    }

    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }

    // Takes what a Graphic hands over for drawing (material, texture, the built vertices); nothing is drawn, so it keeps none of it.
    public sealed class CanvasRenderer : Component
    {
        public void SetMaterial(Material material, Texture texture) { }
        public void SetVertices(List<UIVertex> vertices, int size) { }
        public void Clear() { }
    }
}
