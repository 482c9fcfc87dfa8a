// Stand-in for UnityEngine.UI.GraphicRaycaster (engine not available): finds the graphics of its
// canvas under a screen point (raycast targets whose rect contains it and whose raycast filters
// accept it), topmost first.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        [SerializeField] bool m_IgnoreReversedGraphics = true;

        Canvas canvas { get { return GetComponent<Canvas>(); } }

        public override Camera eventCamera
        {
            get
            {
                var c = canvas;
                if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay || (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null)) return null;
                return c.worldCamera != null ? c.worldCamera : Camera.main;
            }
        }

        /// <summary>
        /// No blocking objects are tested here; Unity's GraphicRaycaster can let 2D or 3D colliders
        /// in front of the canvas stop the hit, per its blocking objects setting.
        /// </summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var c = canvas;
            if (c == null || !c.isActiveAndEnabled) return;
            var cam = eventCamera;
            var pos = eventData.position;
            var hits = new List<KeyValuePair<Graphic, int>>();
            int depth = 0;
            foreach (var g in c.GetComponentsInChildren<Graphic>())
            {
                int d = depth++;
                if (!g.raycastTarget || !g.isActiveAndEnabled || g.canvas != c) continue;
                if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, pos, cam)) continue;
                if (m_IgnoreReversedGraphics)
                {
                    var facing = g.transform.rotation * Vector3.forward;
                    var view = cam != null ? cam.transform.rotation * Vector3.forward : c.transform.rotation * Vector3.forward;
                    if (Vector3.Dot(view, facing) <= 0f) continue;
                }
                if (g.Raycast(pos, cam)) hits.Add(new KeyValuePair<Graphic, int>(g, d));
            }
            hits.Sort((a, b) => b.Value.CompareTo(a.Value));
            foreach (var h in hits)
            {
                float distance = 0f;
                if (cam != null)
                    distance = Vector3.Dot(cam.transform.rotation * Vector3.forward, h.Key.transform.position - cam.transform.position);
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = h.Key.gameObject,
                    module = this,
                    distance = distance,
                    index = resultAppendList.Count,
                    depth = h.Value,
                    sortingOrder = c.EffectiveSortingOrder,
                });
            }
        }
    }
}
