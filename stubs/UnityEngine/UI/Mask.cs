// Stand-in for UnityEngine.UI.Mask (engine not available): nothing is drawn or clipped, but raycasts
// to its children only pass inside its rect.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour, ICanvasRaycastFilter
    {
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }
    }
}
