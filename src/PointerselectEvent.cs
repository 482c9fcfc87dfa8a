using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Tells Lua when the event system selects this UI object.
/// </summary>
public class PointerselectEvent : MonoBehaviour, ISelectHandler
{
    public Action OnPointerSelectCallback;

    public void OnSelect(BaseEventData eventData)
    {
        if (OnPointerSelectCallback != null)
            OnPointerSelectCallback();
    }
}
