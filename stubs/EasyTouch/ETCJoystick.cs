// Replacement for EasyTouch Controls' ETCJoystick (absent): an on-screen joystick on a UI rect that reads
// the engine's Input each frame (touches, or the left mouse button). A finger that comes down on it (Static)
// or in its area (Dynamic: the userArea rect when joystickArea is UserDefined, else the whole screen; the
// joystick jumps under the finger) drives it until it lifts: the drag from the centre, over half the
// joystick's width (length at most 1), places the thumb. Without IsNoOffsetThumb a Static joystick measures
// the drag from where the finger came down, so the thumb does not jump. With enableKeySimulation the arrow
// keys drive it while no finger does. While not activated it ignores input and rests at zero; it is shown
// when visible, and a Dynamic one while held. The game reads no axis values from it.
using UnityEngine;
using UnityEngine.UI;

public class ETCJoystick : MonoBehaviour
{
    public enum JoystickType { Dynamic, Static }
    public enum JoystickArea { UserDefined, FullScreen }

    public RectTransform thumb;
    public RectTransform userArea;
    public JoystickType joystickType = JoystickType.Static;
    public JoystickArea joystickArea = JoystickArea.FullScreen;
    public bool enableKeySimulation;
    public bool IsNoOffsetThumb;

    bool isActivated = true, isVisible = true;
    public bool activated { get { return isActivated; } set { isActivated = value; if (!value) Release(); } }
    public bool visible { get { return isVisible; } set { isVisible = value; Show(); } }

    readonly EasyTouch.Fingers fingers = new EasyTouch.Fingers();
    int finger = -1;
    Vector2 grab;

    RectTransform Rect { get { return (RectTransform)transform; } }

    Camera UICamera
    {
        get { var c = GetComponentInParent<Canvas>(); return c != null && c.rootCanvas.renderMode != RenderMode.ScreenSpaceOverlay ? c.rootCanvas.worldCamera : null; }
    }

    Vector2 Local(Vector2 screen)
    {
        Vector2 local;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Rect, screen, UICamera, out local);
        return local - Rect.rect.center;
    }

    bool Accepts(Vector2 screen)
    {
        if (joystickType == JoystickType.Static) return RectTransformUtility.RectangleContainsScreenPoint(Rect, screen, UICamera);
        return joystickArea != JoystickArea.UserDefined || userArea == null || RectTransformUtility.RectangleContainsScreenPoint(userArea, screen, UICamera);
    }

    void Update()
    {
        var list = fingers.Poll();
        if (!isActivated) return;
        foreach (var f in list)
        {
            if (finger < 0 && f.phase == TouchPhase.Began && Accepts(f.position))
            {
                finger = f.id;
                Vector3 world;
                if (joystickType == JoystickType.Dynamic && RectTransformUtility.ScreenPointToWorldPointInRectangle(Rect, f.position, UICamera, out world))
                    transform.position = world;
                grab = joystickType == JoystickType.Static && !IsNoOffsetThumb ? Local(f.position) : Vector2.zero;
                Show();
            }
            if (f.id != finger) continue;
            if (f.phase == TouchPhase.Ended) Release();
            else Set((Local(f.position) - grab) / Mathf.Max(Rect.rect.width * 0.5f, 0.0001f));
        }
        if (finger < 0 && enableKeySimulation)
            Set(new Vector2((Input.GetKey(KeyCode.RightArrow) ? 1 : 0) - (Input.GetKey(KeyCode.LeftArrow) ? 1 : 0),
                            (Input.GetKey(KeyCode.UpArrow) ? 1 : 0) - (Input.GetKey(KeyCode.DownArrow) ? 1 : 0)));
    }

    void Set(Vector2 axis)
    {
        if (axis.magnitude > 1f) axis = axis.normalized;
        if (thumb != null) thumb.localPosition = axis * (Rect.rect.width * 0.5f);
    }

    void Release()
    {
        finger = -1;
        Set(Vector2.zero);
        Show();
    }

    void Show()
    {
        bool shown = isVisible || (joystickType == JoystickType.Dynamic && finger >= 0);
        foreach (var g in GetComponentsInChildren<Graphic>(true)) g.enabled = shown;
    }
}
