// Stand-in for UnityEngine.UI.Mask (engine not available): nothing is drawn or clipped, but raycasts
// to its children only pass inside its rect, and showMaskGraphic is kept.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour, ICanvasRaycastFilter, IMaterialModifier
    {
        [SerializeField] bool m_ShowMaskGraphic = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public bool showMaskGraphic
        {
            get { return m_ShowMaskGraphic; }
            set { if (m_ShowMaskGraphic == value) return; m_ShowMaskGraphic = value; var g = graphic; if (g != null) g.SetMaterialDirty(); }
        }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }
        public virtual Material GetModifiedMaterial(Material baseMaterial) { return baseMaterial; }
    }
}
