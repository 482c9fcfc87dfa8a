// Stand-in for UnityEngine.UI.Slider (engine not available): a value clamped to the default 0..1
// range, the only member the project calls; the event type is the one the Lua bindings register.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;

        public virtual float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }
}
