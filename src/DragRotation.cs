/*
 * Turns horizontal drags over this UI element into rotation of a target about one local axis.
 * Pointer-down stores the touch point in this element's local space as a pivot. Each drag scales
 * the x distance from that pivot by rotationRatio, subtracts it from the axis chosen by _rt, then
 * moves the pivot to the current point, so every event applies only the new movement. Nothing
 * happens until a target is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent (typeof (GraphicRaycaster))]
public class DragRotation : MonoBehaviour, IDragHandler,IPointerDownHandler
{
    RectTransform _dragArea;
    public float rotationRatio=1;
    public Transform _rotationTarget;
    /// <summary>
    /// 0 selects local x, 1 local y and 2 local z; any other value leaves the target unchanged,
    /// though the pivot still advances.
    /// </summary>
    public int _rt=0;
    Vector3 _pointerPiovtPos=Vector3.zero;
    void Awake() {
        _dragArea = transform.gameObject.GetComponent<RectTransform>();
    }

    public void SetRotationTarget(GameObject obj ,int rt)
    {
        if (obj == null)
            return;
        _rotationTarget = obj.transform;
        _rt = rt;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_rotationTarget == null)
        {
            return;
        }
        _pointerPiovtPos = this._dragArea.transform.InverseTransformPoint(GetTouchPos());
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_rotationTarget == null)
        {
            return;
        }
        Vector3 _pointerPos = this._dragArea.transform.InverseTransformPoint(GetTouchPos());
        // With the pivot at x 10, the pointer at x 40 and rotationRatio 1, rt is 30, so dragging
        // right lowers the chosen angle by 30 degrees.
        float rt = (_pointerPos.x - _pointerPiovtPos.x) * rotationRatio;
        Vector3 vec = _rotationTarget.gameObject.transform.localEulerAngles;
        if (_rt == 0)
        {
            _rotationTarget.gameObject.transform.localRotation = Quaternion.Euler(vec.x - rt, vec.y, vec.z);
        }
        else if (_rt == 1)
        {
            _rotationTarget.gameObject.transform.localRotation = Quaternion.Euler(vec.x, vec.y - rt, vec.z);
        }
        else if (_rt == 2)
        {
            _rotationTarget.gameObject.transform.localRotation = Quaternion.Euler(vec.x, vec.y, vec.z - rt);
        }
        _pointerPiovtPos = _pointerPos;
    }

    private Vector3 GetTouchPos()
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
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GameGlobal.uiCanvasRT, pos, GameGlobal.uiCanvas.worldCamera, out vec);
        pos = GameGlobal.uiCanvasRT.TransformPoint(vec);
        return pos;
    }
}
