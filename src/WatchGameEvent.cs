/*
 * Moves and resizes a minimap viewport rectangle from drags, a held mouse button, the scroll wheel
 * and the W/A/S/D keys, then turns its rectangle into a world position and orthographic size and
 * passes both to the Lua function CameraMgr.SetLiveCamera. SetWatchGameRectPos and
 * SetWatchGameRectSize run the mapping the other way, from a world position or camera size to the
 * rectangle. Every input path calls SetRectSize before SetRectPos, because the position clamp
 * reads the width and height that SetRectSize stores. World x maps to minimap x and world z to
 * minimap y, using a fixed ±250 minimap box against the map range read from MapUtils.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using MELRAVO.Game.Map;

public class WatchGameEvent : MonoBehaviour, IDragHandler
{
    /// <summary>
    /// Screen position of the last drag event; it starts as the sentinel so GetTouchPos can match
    /// no touch before the first drag.
    /// </summary>
    Vector2 _pointerPos = _InvalidPointerPos;

    public Action OnDragCallback;

    RectTransform DragArea;

    Rect DragAreaRect;

    /// <summary>
    /// Parent width and height cached in Awake; they bound both the viewport size and the position
    /// clamp.
    /// </summary>
    float DragAreaRectwidth;

    float DragAreaRectheight;

    /// <summary>
    /// Current viewport size in the parent's local units; only SetRectSize writes it, and the
    /// scroll wheel scales it before resizing.
    /// </summary>
    float DragItemWidth;

    float DragItemHeight;

    /// <summary>
    /// Screen aspect ratio, so the viewport keeps the screen's proportions: at 1920x1080 it is
    /// about 1.78, and a width of 160 gives a height of 90.
    /// </summary>
    float DragItemWidthHeightRatio;

    /// <summary>
    /// Field initializers run when the component is created, so MapUtils.Instance must already give
    /// the map range by then.
    /// </summary>
    Vector3 _mapRangeMax = MapUtils.Instance.GetMapRangeMax();

    Vector3 _mapRangeMin = MapUtils.Instance.GetMapRangeMin();

    static readonly Vector2 _InvalidPointerPos = new Vector2(float.MinValue, float.MinValue);

    //小地图可拖动的范围
    static Vector3 SmallMapRangeMax = new Vector3(250, 250, 0);

    static Vector3 SmallMapRangeMin = new Vector3(-250, -250, 0);

    /// <summary>
    /// Step in parent-local units per frame while a W/A/S/D key is held.
    /// </summary>
    static float SmallMapMoveSpeed = 1f;

    void Awake()
    {
        DragArea = transform.parent.GetComponent<RectTransform>();
        DragAreaRect = new Rect(new Vector2(DragArea.position.x, DragArea.position.y), new Vector2(DragArea.rect.width, DragArea.rect.height));
        DragAreaRectwidth = DragArea.rect.width;
        DragAreaRectheight = DragArea.rect.height;

        float width = Screen.width;
        float height = Screen.height;

        DragItemWidthHeightRatio = width / height;

        // Applies the clamp and aspect to the rectangle's starting width.
        SetRectSize(gameObject.GetComponent<RectTransform>().rect.width);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Stored so GetTouchPos can pick the finger that is dragging when several touches are
        // down.
        _pointerPos = eventData.position;

        Vector3 pointPos = GetTouchPos();
        Vector3 transformDragPos = DragArea.transform.InverseTransformPoint(pointPos);
        // Unlike Update, this path does not test the ±250 box; SetRectPos still keeps the
        // rectangle inside the parent.
        SetRectSize(gameObject.GetComponent<RectTransform>().rect.width);
        SetRectPos(transformDragPos);
        SetCamera();
    }

    public void SetWatchGameRectPos(Vector3 mapPos)
    {
        // World-to-minimap scale: a world x range of 0 to 1000 gives 500 / 1000 = 0.5, so world x
        // 400 maps to 400 * 0.5 - 250 = -50.
        float scaleX = (SmallMapRangeMax.x - SmallMapRangeMin.x) / (_mapRangeMax.x - _mapRangeMin.x);
        float scaleY = (SmallMapRangeMax.y - SmallMapRangeMin.y) / (_mapRangeMax.z - _mapRangeMin.z);
        Vector3 pos = Vector3.zero;
        pos.x = (mapPos.x - _mapRangeMin.x) * scaleX + SmallMapRangeMin.x;
        pos.y = (mapPos.z - _mapRangeMin.z) * scaleY + SmallMapRangeMin.y;
        SetRectPos(pos);
    }

    public void SetWatchGameRectSize(float mapOrthographicSize)
    {
        float scaleX = (SmallMapRangeMax.x - SmallMapRangeMin.x) / (_mapRangeMax.x - _mapRangeMin.x);
        // Orthographic size is half the view height, so 2 * size * aspect is the world view width,
        // scaled to minimap units: size 100, scale 0.5 at 1920x1080 gives about 177.8.
        float size = 2 * mapOrthographicSize * scaleX * Screen.width / Screen.height;
        SetRectSize(size);
    }

    void Update()
    {
        // A held press moves the viewport only when it falls inside the ±250 minimap box.
        if (Input.GetMouseButton(0))
        {
            Vector3 pointPos = GetTouchPos();
            Vector3 transformDragPos = DragArea.transform.InverseTransformPoint(pointPos);
            if (transformDragPos.x <= SmallMapRangeMax.x && transformDragPos.y <= SmallMapRangeMax.y && transformDragPos.x >= SmallMapRangeMin.x && transformDragPos.y >= SmallMapRangeMin.y)
            {
                SetRectSize(DragItemWidth);
                SetRectPos(transformDragPos);
                SetCamera();
            }
        }

        float wheel = Input.GetAxis("Mouse ScrollWheel");

        if (wheel != 0)
        {
            if (wheel > 0)
            {
                // Scrolling up shrinks the viewport by 10 percent, and since SetCamera derives the
                // camera size from this width, the view zooms in; scrolling down grows it by 10
                // percent.
                DragItemWidth *= 0.9f;
            }
            else
            {
                DragItemWidth *= 1.1f;
            }
            SetRectSize(DragItemWidth);
            // The position is clamped again because the new size changes how far the rectangle may
            // move.
            SetRectPos(gameObject.transform.localPosition);
            SetCamera();
        }

        // Each held key moves the rectangle one step per frame, and the checks are independent, so
        // W and D together move diagonally.
        if (Input.GetKey(KeyCode.W))
        {
            Vector3 newpos = gameObject.transform.localPosition;
            newpos.y += SmallMapMoveSpeed;
            SetRectPos(newpos);
            SetCamera();
        }
        if (Input.GetKey(KeyCode.A))
        {
            Vector3 newpos = gameObject.transform.localPosition;
            newpos.x -= SmallMapMoveSpeed;
            SetRectPos(newpos);
            SetCamera();
        }
        if (Input.GetKey(KeyCode.S))
        {
            Vector3 newpos = gameObject.transform.localPosition;
            newpos.y -= SmallMapMoveSpeed;
            SetRectPos(newpos);
            SetCamera();
        }

        if (Input.GetKey(KeyCode.D))
        {
            Vector3 newpos = gameObject.transform.localPosition;
            newpos.x += SmallMapMoveSpeed;
            SetRectPos(newpos);
            SetCamera();
        }

    }


    Vector3 GetTouchPos()
    {
        // With touches present, prefer the touch whose position equals the last drag position;
        // with no touches, use the mouse position.
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                Touch touch = touches[i];
                if (touch.position == _pointerPos)
                {
                    return new Vector3(touch.position.x, touch.position.y, 0);
                }
            }
            // No touch matched the drag position, so the first touch is used.
            Touch touch2 = touches[0];
            return new Vector3(touch2.position.x, touch2.position.y, 0);
        }
        else
        {
            return Input.mousePosition;
        }
    }

    void SetRectSize(float itemWidth)
    {
        // Width is kept between 50 and the parent's width, so a request of 30 becomes 50.
        itemWidth = Mathf.Clamp(itemWidth, 50f, DragAreaRectwidth);
        DragItemWidth = itemWidth;
        DragItemHeight = itemWidth / DragItemWidthHeightRatio;

        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(DragItemWidth, DragItemHeight);
    }

    void SetRectPos(Vector3 pos)
    {
        Vector3 dragItemPos = pos;
        // Keeps the rectangle's centre within half the leftover space from the parent's origin:
        // parent width 500 and rectangle width 100 allow x from -200 to 200.
        dragItemPos.x = Mathf.Clamp(dragItemPos.x, (DragItemWidth - DragAreaRectwidth) * 0.5f, (DragAreaRectwidth - DragItemWidth) * 0.5f);
        dragItemPos.y = Mathf.Clamp(dragItemPos.y, 0.5f * (DragItemHeight - DragAreaRectheight), (DragAreaRectheight - DragItemHeight) * 0.5f);
        gameObject.transform.localPosition = dragItemPos;
    }

    void SetCamera()
    {
        // Inverse of the scale in SetWatchGameRectPos, turning minimap units back into world
        // units.
        float scaleX = (_mapRangeMax.x - _mapRangeMin.x) / (SmallMapRangeMax.x - SmallMapRangeMin.x);
        float scaleY = (_mapRangeMax.z - _mapRangeMin.z) / (SmallMapRangeMax.y - SmallMapRangeMin.y);

        Vector3 pos = gameObject.transform.localPosition;
        Vector3 mapPos = Vector3.zero;
        mapPos.x = (pos.x - SmallMapRangeMin.x) * scaleX + _mapRangeMin.x;
        mapPos.z = (pos.y - SmallMapRangeMin.y) * scaleY + _mapRangeMin.z;

        // Inverse of SetWatchGameRectSize: width 177.8, scale 2 at 1920x1080 gives 177.8 * 2 *
        // 1080 / 1920 * 0.5 ≈ 100.
        float newMapOrthographicSize = DragItemWidth * scaleX * Screen.height / Screen.width * 0.5f;

        LuaScriptMgr.Instance.CallLuaFunction("CameraMgr.SetLiveCamera", mapPos, newMapOrthographicSize);
    }
}
