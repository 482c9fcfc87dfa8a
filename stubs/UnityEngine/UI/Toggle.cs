// Stand-in for UnityEngine.UI.Toggle and ToggleGroup (engine not available): isOn flips on a click,
// shows or hides its check graphic and fires onValueChanged; a group keeps at most one toggle on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition { None, Fade }
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleTransition toggleTransition = ToggleTransition.Fade;
        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;

        internal override void OnCloned() { base.OnCloned(); onValueChanged = new ToggleEvent(); }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.UnregisterToggle(this);
                m_Group = value;
                if (m_Group != null && IsActive()) m_Group.RegisterToggle(this);
                if (value != null && m_IsOn && IsActive()) value.NotifyToggleOn(this);
            }
        }

        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }

        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this);
            }
            PlayEffect(toggleTransition == ToggleTransition.None);
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void PlayEffect(bool instant)
        {
            if (graphic != null) graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Group != null) m_Group.RegisterToggle(this);
            PlayEffect(true);
        }
        protected override void OnDisable()
        {
            if (m_Group != null) m_Group.UnregisterToggle(this);
            base.OnDisable();
        }

        void InternalToggle()
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) InternalToggle();
        }
        public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        List<Toggle> toggles = new List<Toggle>();

        internal override void OnCloned() { base.OnCloned(); toggles = new List<Toggle>(); }

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        public void RegisterToggle(Toggle toggle) { if (!toggles.Contains(toggle)) toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) { toggles.Remove(toggle); }

        public void NotifyToggleOn(Toggle toggle)
        {
            if (!toggles.Contains(toggle)) throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
            foreach (var t in toggles.ToArray()) if (t != toggle) t.isOn = false;
        }
        public bool AnyTogglesOn() { return toggles.Any(t => t.isOn); }
        public IEnumerable<Toggle> ActiveToggles() { return toggles.Where(t => t.isOn); }
        public void SetAllTogglesOff()
        {
            bool old = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            foreach (var t in toggles.ToArray()) t.isOn = false;
            m_AllowSwitchOff = old;
        }
    }
}
