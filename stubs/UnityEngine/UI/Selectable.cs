// Stand-in for UnityEngine.UI.Selectable and Button (engine not available): selection on a left press,
// interactable (also off under a non-interactable CanvasGroup); a Button's onClick fires on a left click
// while it is interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, ISelectHandler, IDeselectHandler
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                var es = EventSystem.current;
                if (!value && es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
            }
        }

        // Interactable unless switched off here or by an enabled CanvasGroup above (up to one that
        // ignores its parent groups).
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) stop = true;
                }
                if (stop) break;
            }
            return true;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            var es = EventSystem.current;
            if (IsInteractable() && es != null) es.SetSelectedGameObject(gameObject, eventData);
        }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        // Listeners added at run time are not copied with the object.
        internal override void OnCloned() { base.OnCloned(); m_OnClick = new ButtonClickedEvent(); }

        void Press()
        {
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }
    }
}
