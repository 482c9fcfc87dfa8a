using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Tells a click from a long press for Lua. A press held for clickOrPressedTime seconds is a long
/// press: OnPointerPressedCallback fires then and again every interval seconds while it is held,
/// and its release is not a click. A shorter press released on the object is a click. Leaving the
/// object ends the press.
/// </summary>
public class PointerDownEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler
{
    public Action OnPointerDownCallback;
    public Action OnPointerUpCallback;
    public Action OnPointerExitCallback;
    public Action OnPointerPressedCallback;
    public Action OnPointerClickCallback;

    // Seconds between the pressed callbacks of one long press; 0 or less fires it once.
    public float interval = 0.2f;
    // Seconds a press must be held to be a long press rather than a click.
    public float clickOrPressedTime = 0.5f;
    public bool isPointDown;

    private float downTime;
    private float nextPressedTime;
    private bool isLongPress;

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointDown = true;
        isLongPress = false;
        downTime = Time.unscaledTime;
        nextPressedTime = downTime + clickOrPressedTime;
        if (OnPointerDownCallback != null)
            OnPointerDownCallback();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointDown = false;
        if (OnPointerUpCallback != null)
            OnPointerUpCallback();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointDown = false;
        if (OnPointerExitCallback != null)
            OnPointerExitCallback();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The event system sends the click after the up; a press held long enough was a long press
        // even if no frame ran to notice it.
        if (isLongPress || Time.unscaledTime - downTime >= clickOrPressedTime)
            return;
        if (OnPointerClickCallback != null)
            OnPointerClickCallback();
    }

    void Update()
    {
        if (!isPointDown || Time.unscaledTime < nextPressedTime)
            return;
        if (isLongPress && interval <= 0f)
            return;
        isLongPress = true;
        nextPressedTime += Mathf.Max(interval, 0f);
        if (OnPointerPressedCallback != null)
            OnPointerPressedCallback();
    }
}
