// Stand-in for Unity's input (engine not available): there is no device, so Input reads the state that
// the host or a test puts in InputState (mouse position, keys and mouse buttons, touches, axes, device
// orientation). A key or button set down (or up) between frames reads as "Down" (or "Up") until the
// end of the next frame. Event (IMGUI) carries the event the host sets as Event.current; GUIStyle is data only; GUIUtility keeps the copy buffer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
    }

    // The input state Input reports; set by the host or a test.
    public static class InputState
    {
        internal struct Key { public bool held; public int frame; }
        internal static readonly Dictionary<KeyCode, Key> keys = new Dictionary<KeyCode, Key>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static DeviceOrientation deviceOrientation { get; set; }

        public static void SetKey(KeyCode key, bool down)
        {
            Key k;
            if (keys.TryGetValue(key, out k) && k.held == down) return;
            keys[key] = new Key { held = down, frame = Time.frameCount };
        }
        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }
        public static void SetTouches(params Touch[] touches) { touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static void Reset()
        {
            keys.Clear(); axes.Clear(); touchList = new Touch[0];
            mousePosition = Vector3.zero; deviceOrientation = DeviceOrientation.Unknown;
        }
    }

    public static class Input
    {
        static bool Recent(InputState.Key k) { return Time.frameCount - k.frame <= 1; }
        static InputState.Key Get(KeyCode key) { InputState.Key k; InputState.keys.TryGetValue(key, out k); return k; }

        public static Vector3 mousePosition { get { return InputState.mousePosition; } }
        public static DeviceOrientation deviceOrientation { get { return InputState.deviceOrientation; } }

        public static bool GetKey(KeyCode key) { return Get(key).held; }
        public static bool GetKeyDown(KeyCode key) { var k = Get(key); return k.held && Recent(k); }
        public static bool GetKeyUp(KeyCode key) { InputState.Key k; return InputState.keys.TryGetValue(key, out k) && !k.held && Recent(k); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static bool anyKey { get { return InputState.keys.Values.Any(k => k.held); } }
        public static bool anyKeyDown { get { return InputState.keys.Values.Any(k => k.held && Recent(k)); } }

        public static float GetAxis(string axisName) { float v; return InputState.axes.TryGetValue(axisName, out v) ? v : 0f; }

        public static int touchCount { get { return InputState.touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])InputState.touchList.Clone(); } }
        public static Touch GetTouch(int index) { return InputState.touchList[index]; }
    }

    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6,
        Repaint = 7, Layout = 8, DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12,
    }

    public sealed class Event
    {
        EventType typeValue, raw;
        public static Event current { get; set; }
        // Setting the type sets the raw type too.
        public EventType type { get { return typeValue; } set { typeValue = raw = value; } }
        public EventType rawType { get { return raw; } }
        public KeyCode keyCode { get; set; }
        public Vector2 mousePosition { get; set; }
    }

    public sealed class GUIStyle
    {
        public string name { get; set; } = "";
        public int fontSize { get; set; }
    }

    // The system copy buffer: kept in the process (there is no desktop clipboard to reach).
    public sealed class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
