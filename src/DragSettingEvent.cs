/*
 * Moves this UI element to follow the pointer inside its parent's rect and reports each move
 * through OnDragCallback. Awake caches the parent's half-extents once. Each drag maps the first
 * touch, or else the mouse, onto the UI canvas in world space, converts it into the parent's local
 * space, clamps it and writes it as the element's local position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class DragSettingEvent : MonoBehaviour,IDragHandler
{
	//监听开始拖拽事件
	public Action OnDragCallback;

    /// <summary>
    /// Static fields are initialized before any instance field initializer runs, so using
    /// _InvalidPointerPos above its declaration is valid.
    /// </summary>
    private Vector2 _pointerPos = _InvalidPointerPos;
    static readonly Vector2 _InvalidPointerPos = new Vector2(float.MinValue, float.MinValue);

	//移动区域
	private RectTransform DragArea;
	//移动的区域的rect
	private Rect DragAreaRect;
	//移动区域的宽度
	private float DragAreaRectwidth;
	//移动区域的高度
	private float DragAreaRectheight;
	private float DragItemWidth;
	private float DragItemHeight;

	void Awake(){
		DragArea = this.gameObject.transform.parent.GetComponent<RectTransform> ();
		DragAreaRect = new Rect( new Vector2(this.DragArea.position.x, this.DragArea.position.y),new Vector2(this.DragArea.rect.width, this.DragArea.rect.height));
		DragAreaRectwidth = 0.5f * this.DragArea.rect.width;
		DragAreaRectheight = 0.5f * this.DragArea.rect.height;
	}

	public void OnDrag (PointerEventData eventData)
	{
        _pointerPos = eventData.position;
        Vector3 pos = GetJoystickTouchPos();
		Vector3 posInDragArea = DragArea.transform.InverseTransformPoint(pos);
		DragItemWidth = this.gameObject.GetComponent<RectTransform> ().rect.width;
		DragItemHeight = this.gameObject.GetComponent<RectTransform> ().rect.height;
		posInDragArea.x = Mathf.Clamp(posInDragArea.x, -1.0f * DragAreaRectwidth, DragAreaRectwidth);
		// The x range lets the element's centre reach the parent's edge, while y is inset by half
		// the item height so the item stays inside vertically; a parent 400 high and an item 50
		// high keep y within -175 to 175.
		posInDragArea.y = Mathf.Clamp(posInDragArea.y,-1.0f * DragAreaRectheight + (DragItemHeight * 0.5f), DragAreaRectheight - (DragItemHeight * 0.5f));
		this.gameObject.transform.localPosition = posInDragArea;

        if (OnDragCallback != null) 
		{
			OnDragCallback ();
		} 
		else 
		{
			Debug.Log (this.gameObject.name +"上的触发事件未添加");
		}
	}

    private Vector3 GetJoystickTouchPos()
	{
		//拿到触控点位置
		Vector3 pos = Vector3.zero;
		if (Input.touchCount > 0)
		{
			Touch[] touches = Input.touches;
			Touch touch = touches[0];
			pos = new Vector3(touch.position.x, touch.position.y, 0);
		}
		else
			pos = Input.mousePosition;
		Vector2 vec = Vector2.zero;
        // Mapping the screen point through the canvas camera and back to world space is what lets
        // the InverseTransformPoint call in OnDrag yield parent-local coordinates.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GameGlobal.uiCanvasRT, pos, GameGlobal.uiCanvas.worldCamera, out vec);
        pos = GameGlobal.uiCanvasRT.TransformPoint(vec);
        return pos;
    }

}
