/*
 * Mouse-driven virtual joystick that moves player across the XZ plane while the pointer is held on
 * this UI element. Pointer down and up set isDrag. Each Update takes the mouse offset from the
 * thumb's starting position, moves and turns the player once the offset reaches visiableMinRadius,
 * clamps the thumb to visiableMaxRadius, and keeps the main camera 300 units above the player. The
 * Roll component on the main camera is switched on only while the player moves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TestJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    //背景物体（也是有效拖拽区域）
    public GameObject jsBG;
    //联动物体
    public GameObject jsTh;
    //自身的transform
    private RectTransform selfTransform;
    //摇杆的初始位置
    private Vector3 initialPos;
    //是否拖拽
    private bool isDrag;
    //移动速度
    public float speed = 5;
    //可见半径
    public float visiableMinRadius = 10;
    public float visiableMaxRadius = 65;
    //被移动的物体
    public GameObject player;

	// Use this for initialization
	void Start () {
        //初始化：自身的transform
        selfTransform = GetComponent<RectTransform>();
        // Update compares this with Input.mousePosition, which holds only if the thumb's world
        // position is in screen pixels, as on an overlay canvas.
        initialPos = jsTh.GetComponent<RectTransform>().position;
        // The main camera must carry a Roll component, or this and Update throw.
        Camera.main.GetComponent<Roll>().isRoll = false;
	}
	
	
	// Update is called once per frame
	void Update ()
    {
        //获取摇杆指向位置
        Vector3 pos = Input.mousePosition ;
        //方向
        Vector3 dir = pos-initialPos;
        if (isDrag && dir.magnitude >= visiableMinRadius)
        {
            // Screen x and y become world x and z; the player moves at speed units per second
            // however far the mouse is beyond the dead zone.
            player.transform.position += Time.deltaTime * speed * new Vector3(dir.normalized.x,0 , dir.normalized.y);
            // Angle from screen-up is 0 to 180 degrees and the sign comes from whether dir points
            // right, e.g. (1,0) gives yaw 90, (-1,0) gives -90, (0,1) gives 0.
            if (Vector3.Dot(new Vector3(1, 0, 0), dir.normalized) > 0)//朝右
            {
                player.transform.eulerAngles = new Vector3(0, Vector3.Angle(new Vector3(0, 1, 0), dir.normalized), 0);
            }
            else
            {
                player.transform.eulerAngles = new Vector3(0, -Vector3.Angle(new Vector3(0, 1, 0), dir.normalized), 0);
            }
            Camera.main.GetComponent<Roll>().isRoll = true;
        }
        else
        {
            Camera.main.GetComponent<Roll>().isRoll = false;
        }
        //最大半径
        if(dir.magnitude > visiableMaxRadius)
        {
            pos= initialPos + visiableMaxRadius * dir.normalized;
        }
        //联动
        if (isDrag)
        {
            jsTh.GetComponent<RectTransform>().position = pos;
        }else
        {
            jsTh.GetComponent<RectTransform>().position = initialPos;
        }
        //跟随相机
        Camera.main.transform.position = player.transform.position+new Vector3(0,1,0)*300;
	}

    public void OnPointerDown(PointerEventData ped)
    {
        isDrag = true;
        // Update replaces this with the mouse position on the next frame while isDrag holds.
        jsTh.GetComponent<RectTransform>().position = GetJoyStickTouchPos(ped);
    }
    public void OnPointerUp(PointerEventData ped)
    {
        isDrag = false;
        jsTh.GetComponent<RectTransform>().position = initialPos;
    }
    /// <summary>
    /// Returns the pointer's world point on this rect's plane; converting it to Vector2 drops z, so
    /// the Vector3 returned has z of 0.
    /// </summary>
    public Vector3 GetJoyStickTouchPos(PointerEventData ped)
    {
        //ScreenPointToWorldPointInRectangle:
        Vector2 result = Vector2.zero;
        Vector3 worldPos = Vector3.zero;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(selfTransform, ped.position, null, out worldPos);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(selfTransform,ped.position,null,out result);
        result = worldPos;
        return result;
    }
}
