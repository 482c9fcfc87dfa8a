using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Tells Lua when the pointer comes over this UI object.
/// </summary>
public class PointerEnterEvent : MonoBehaviour, IPointerEnterHandler
{
    public Action OnPointerEnterCallback;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (OnPointerEnterCallback != null)
            OnPointerEnterCallback();
    }
}
