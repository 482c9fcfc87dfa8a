// Stand-in for UnityEngine.RectTransformUtility (engine not available): screen points to and from UI
// rects. Through a Camera when one is given; without one (overlay UI) the screen is the plane of the
// root canvas: screen point = root canvas local point * scaleFactor + half the Screen size, the root
// canvas being the rect's own, or else the first root overlay canvas in the scene, or else none (world
// space as canvas space).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        static Canvas DefaultCanvas()
        {
            foreach (var root in GameObject.AllRoots())
                foreach (var c in root.GetComponentsInChildren<Canvas>())
                    if (c.isRootCanvas && c.renderMode == RenderMode.ScreenSpaceOverlay) return c;
            return null;
        }
        static Canvas CanvasFor(RectTransform rect)
        {
            var c = rect != null ? Canvas.FindFor(rect) : null;
            return c != null ? c.rootCanvas : DefaultCanvas();
        }
        static Vector2 HalfScreen { get { return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f); } }

        // The ray into the UI through a screen point, along the canvas's forward axis when there is no camera.
        static Ray OverlayRay(Canvas canvas, Vector2 sp)
        {
            float scale = canvas != null ? canvas.scaleFactor : 1f;
            var local = (sp - HalfScreen) / scale;
            if (canvas == null) return new Ray(new Vector3(local.x, local.y, 0f), Vector3.forward);
            var t = canvas.transform;
            return new Ray(t.TransformPoint(new Vector3(local.x, local.y, 0f)), t.TransformDirection(Vector3.forward));
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            if (rect == null) return false;
            var ray = cam != null ? cam.ScreenPointToRay(screenPoint) : OverlayRay(CanvasFor(rect), screenPoint);
            var normal = rect.rotation * Vector3.forward;
            float denom = Vector3.Dot(normal, ray.direction);
            if (System.Math.Abs(denom) < 1e-6f) return false;
            float t = Vector3.Dot(normal, rect.position - ray.origin) / denom;
            if (cam != null && t < 0f) return false;
            worldPoint = ray.origin + ray.direction * t;
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam != null) return cam.WorldToScreenPoint(worldPoint);
            var canvas = DefaultCanvas();
            Vector2 local = canvas != null ? canvas.transform.InverseTransformPoint(worldPoint) : worldPoint;
            return local * (canvas != null ? canvas.scaleFactor : 1f) + HalfScreen;
        }
    }
}
