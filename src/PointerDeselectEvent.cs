using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Tells Lua when the event system deselects this UI object, e.g. when a press lands elsewhere.
/// </summary>
public class PointerDeselectEvent : MonoBehaviour, IDeselectHandler
{
    public Action OnPointerDeselectCallback;

    public void OnDeselect(BaseEventData eventData)
    {
        if (OnPointerDeselectCallback != null)
            OnPointerDeselectCallback();
    }
}
