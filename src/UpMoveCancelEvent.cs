/*
 * Reports a press, a release, or a cancel when the pointer is dragged upward more than
 * moveDisTrigger above the lowest point reached since the press; a cancel clears isMoving, so the
 * release callback is not fired.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UpMoveCancelEvent : MonoBehaviour,IPointerDownHandler,IPointerUpHandler, IDragHandler{
    public    Action OnPointerDownCallback;
    public    Action OnPointerUpCallback;

    public    Action OnCancelEvent;
    
    public  float       moveDisTrigger = 100f;
    
    private bool        isMoving;
    private float       startPosY;
    public void OnPointerDown(PointerEventData eventdata){
        // A second press while already moving skips the callback but still resets the baseline.
        if(!isMoving && OnPointerDownCallback != null)
            OnPointerDownCallback();
        
        startPosY  = eventdata.position.y;
        isMoving   = true;
    }

    public void OnPointerUp(PointerEventData eventdata){
        if(isMoving && OnPointerUpCallback != null)
            OnPointerUpCallback();
        
        isMoving   = false;
    }

    public void OnDrag(PointerEventData eventData){
        if(!isMoving)
            return;

        var curPosY = eventData.position.y;
        if(curPosY   > startPosY + moveDisTrigger){
            if(OnCancelEvent != null)
                OnCancelEvent();
            
            isMoving   = false;
            return;
        }
        else if(curPosY   < startPosY){
            startPosY  = curPosY;
        }
    }
}
