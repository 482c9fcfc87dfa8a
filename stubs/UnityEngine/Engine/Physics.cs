// Stand-in for UnityEngine.Physics (engine not available): ray casts and sphere casts
// against the sphere, capsule, box (and mesh-bounds) colliders in the scene (triggers too, as Unity's
// default queriesHitTriggers), honouring layer masks; and, once per frame (in FixedUpdate), the trigger messages OnTriggerEnter/Stay/Exit
// between overlapping colliders when one is a trigger and one has a Rigidbody or is a CharacterController.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public override string ToString() { return "Origin: " + origin + ", Dir: " + dir; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        static IEnumerable<KeyValuePair<Collider, Shape>> Candidates(int layerMask)
        {
            foreach (var c in Collider.Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Shape s;
                if (c.GetShape(out s)) yield return new KeyValuePair<Collider, Shape>(c, s);
            }
        }

        // Every collider the sphere of `radius` meets when swept along the ray, nearest first.
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            var dir = direction.normalized;
            if (dir == Vector3.zero || maxDistance < 0f) return hits;
            foreach (var pair in Candidates(layerMask))
            {
                var s = pair.Value;
                if (radius > 0f && s.Sdf(origin) <= radius)
                {
                    hits.Add(new RaycastHit { collider = pair.Key, point = Vector3.zero, normal = -dir, distance = 0f });
                    continue;
                }
                float t; Vector3 n;
                if (!s.RayEntry(origin, dir, radius, out t, out n) || t > maxDistance) continue;
                var centre = origin + dir * t;
                hits.Add(new RaycastHit { collider = pair.Key, point = radius > 0f ? s.Closest(centre) : centre, normal = n, distance = t });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var hits = Cast(origin, direction, 0f, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, Math.Max(radius, 0f), maxDistance, layerMask).ToArray();
        }

        // ---- trigger messages, run by PhysicsStepper once per frame ----
        static readonly Dictionary<long, KeyValuePair<Collider, Collider>> touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();

        static GameObject Actor(Collider c)
        {
            var rb = c.attachedRigidbody;
            if (rb != null) return rb.gameObject;
            return c is CharacterController ? c.gameObject : null;
        }

        internal static void ResetTriggers() { touching.Clear(); }

        internal static void StepTriggers()
        {
            var live = Collider.Live();
            var shapes = new Dictionary<Collider, Shape>();
            foreach (var c in live) { Shape s; if (c.GetShape(out s)) shapes[c] = s; }
            // Sweep along x: only colliders whose boxes overlap on x are tested, and a pair needs a mover
            // (a Rigidbody or CharacterController) on one side.
            var cols = shapes.Keys.ToArray();
            var boxes = cols.Select(c => shapes[c].bounds).ToArray();
            var order = Enumerable.Range(0, cols.Length).OrderBy(i => boxes[i].min.x).ToArray();
            var actors = cols.Select(Actor).ToArray();
            var now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
            for (int oi = 0; oi < order.Length; oi++)
                for (int oj = oi + 1; oj < order.Length && boxes[order[oj]].min.x <= boxes[order[oi]].max.x; oj++)
                {
                    int i = order[oi], j = order[oj];
                    Collider a = cols[i], b = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    GameObject aa = actors[i], ab = actors[j];
                    if (aa == null && ab == null) continue;
                    if (aa != null && aa == ab) continue;
                    if (!boxes[i].Intersects(boxes[j]) || !Shape.Overlap(shapes[a], shapes[b])) continue;
                    if (a.GetInstanceID() > b.GetInstanceID()) { var s = a; a = b; b = s; }
                    now[((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()] = new KeyValuePair<Collider, Collider>(a, b);
                }
            var messages = new List<KeyValuePair<string, KeyValuePair<Collider, Collider>>>();
            foreach (var p in now) messages.Add(new KeyValuePair<string, KeyValuePair<Collider, Collider>>(touching.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter", p.Value));
            // A pair that stops touching because a collider went away (disabled, inactive, destroyed) gets no exit message.
            foreach (var p in touching)
                if (!now.ContainsKey(p.Key) && p.Value.Key.InScene && p.Value.Value.InScene)
                    messages.Add(new KeyValuePair<string, KeyValuePair<Collider, Collider>>("OnTriggerExit", p.Value));
            touching.Clear();
            foreach (var p in now) touching[p.Key] = p.Value;
            foreach (var m in messages)
            {
                Send(m.Value.Key, m.Key, m.Value.Value);
                Send(m.Value.Value, m.Key, m.Value.Key);
            }
        }

        // Trigger messages reach every script of the collider's object (and of its Rigidbody's object), enabled or not.
        static void Send(Collider to, string message, Collider other)
        {
            if (to.destroyed || other.destroyed) return;
            var targets = new List<GameObject> { to.gameObject };
            var rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) targets.Add(rb.gameObject);
            foreach (var go in targets)
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                    if (!mb.destroyed) EngineLoop.Send(mb, message, other);
        }
    }

    // A hidden scene object whose FixedUpdate runs the trigger pass each frame; made again when
    // colliders appear after a scene reset.
    internal sealed class PhysicsStepper : MonoBehaviour
    {
        static PhysicsStepper instance;

        internal static void Ensure()
        {
            if (instance != null) return;
            Physics.ResetTriggers();
            var go = new GameObject("~PhysicsStepper");
            go.hideFlags = HideFlags.HideAndDontSave;
            instance = go.AddComponent<PhysicsStepper>();
        }

        void FixedUpdate() { Physics.StepTriggers(); }
    }
}
