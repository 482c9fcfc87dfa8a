// Replacement for EasyTouch's EasyTouch and Gesture (absent): the EasyTouch component reads the engine's
// Input every frame (the touches, or else the left mouse button as finger 0) and raises the static
// On_TouchStart when a finger comes down, On_TouchDown each later frame it stays down and On_TouchUp when
// it lifts, each with a Gesture that carries nothing (the game reads none of its fields). With autoSelect, a touch picks the collider under it through Camera.main; a touch that picks
// an object on the layer given to SetIgnoreLayer raises no events. The two-finger, simulation and UI
// settings belong to gestures the game does not use and are kept only as settings.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Gesture
{
}

public class EasyTouch : MonoBehaviour
{
    public bool enable2FingersGesture = true;
    public bool autoSelect = true;
    public bool enableSimulation = true;
    public bool enableUIMode = true;

    public static event Action<Gesture> On_TouchStart, On_TouchDown, On_TouchUp;

    static int ignoreLayer = -1;
    public static void SetIgnoreLayer(int layer) { ignoreLayer = layer; }

    readonly Fingers fingers = new Fingers();
    readonly Dictionary<int, GameObject> picked = new Dictionary<int, GameObject>();

    void Update()
    {
        foreach (var f in fingers.Poll())
        {
            if (f.phase == TouchPhase.Began) picked[f.id] = autoSelect ? Pick(f.position) : null;
            GameObject obj;
            picked.TryGetValue(f.id, out obj);
            if (f.phase == TouchPhase.Ended) picked.Remove(f.id);
            if (obj != null && obj.layer == ignoreLayer) continue;
            var g = new Gesture();
            var handler = f.phase == TouchPhase.Began ? On_TouchStart : f.phase == TouchPhase.Ended ? On_TouchUp : On_TouchDown;
            if (handler != null) handler(g);
        }
    }

    static GameObject Pick(Vector2 screen)
    {
        var cam = Camera.main;
        RaycastHit hit;
        return cam != null && Physics.Raycast(cam.ScreenPointToRay(screen), out hit) ? hit.collider.gameObject : null;
    }

    // The fingers on the screen this frame, from Input: a finger not seen before has Began, one seen
    // before has Moved (also when it stands still), one that is gone or reads Ended/Canceled has Ended.
    internal sealed class Fingers
    {
        internal struct Finger { public int id; public Vector2 position; public TouchPhase phase; }

        readonly Dictionary<int, Finger> down = new Dictionary<int, Finger>();

        public List<Finger> Poll()
        {
            var now = new Dictionary<int, KeyValuePair<Vector2, bool>>();
            if (Input.touchCount > 0)
                foreach (var t in Input.touches) now[t.fingerId] = new KeyValuePair<Vector2, bool>(t.position, t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            else if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
                now[0] = new KeyValuePair<Vector2, bool>(Input.mousePosition, !Input.GetMouseButton(0));
            var result = new List<Finger>();
            foreach (var p in now)
            {
                Finger f;
                if (down.TryGetValue(p.Key, out f)) { f.position = p.Value.Key; f.phase = p.Value.Value ? TouchPhase.Ended : TouchPhase.Moved; }
                else if (!p.Value.Value) f = new Finger { id = p.Key, position = p.Value.Key, phase = TouchPhase.Began };
                else continue;
                if (f.phase == TouchPhase.Ended) down.Remove(p.Key); else down[p.Key] = f;
                result.Add(f);
            }
            foreach (var id in new List<int>(down.Keys))
                if (!now.ContainsKey(id)) { var f = down[id]; f.phase = TouchPhase.Ended; down.Remove(id); result.Add(f); }
            return result;
        }
    }
}
