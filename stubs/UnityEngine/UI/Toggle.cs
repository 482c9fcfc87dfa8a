// Stand-in for UnityEngine.UI.Toggle and ToggleGroup (engine not available): the types and event type
// that the Lua bindings register; nothing in the project calls their members.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }
    }

    public class ToggleGroup : UIBehaviour
    {
    }
}
