using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Tells Lua when the pointer leaves this UI object.
/// </summary>
public class PointerExitEvent : MonoBehaviour, IPointerExitHandler
{
    public Action OnPointerExitCallback;

    public void OnPointerExit(PointerEventData eventData)
    {
        if (OnPointerExitCallback != null)
            OnPointerExitCallback();
    }
}
