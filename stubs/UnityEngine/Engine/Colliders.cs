// Stand-in for Unity's colliders and bodies (engine not available): Collider with its world shape and
// bounds, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider (the box of its mesh bounds),
// Rigidbody (data only: nothing is simulated) and CharacterController, whose Move really moves the
// object and slides it out of the solid colliders it runs into.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        static readonly List<Collider> all = new List<Collider>();
        bool enabledFlag = true;

        public Collider() { all.Add(this); PhysicsStepper.Ensure(); }
        internal override void OnCloned() { all.Add(this); PhysicsStepper.Ensure(); }

        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return gameObject == null ? null : gameObject.GetComponentInParent<Rigidbody>(); } }

        // The world box around the collider; empty while it is disabled or outside the scene.
        public Bounds bounds
        {
            get
            {
                Shape s;
                return InScene && GetShape(out s) ? s.bounds : new Bounds(Vector3.zero, Vector3.zero);
            }
        }

        internal bool InScene { get { return !destroyed && enabledFlag && gameObject != null && gameObject.activeInHierarchy; } }
        internal virtual bool GetShape(out Shape shape) { shape = default(Shape); return false; }

        // Colliders taking part in physics now.
        internal static List<Collider> Live()
        {
            all.RemoveAll(c => c.destroyed || c.gameObject == null || c.gameObject.destroyed);
            return all.FindAll(c => c.InScene);
        }

        internal static float MaxAbs(float a, float b) { return Math.Max(Math.Abs(a), Math.Abs(b)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool GetShape(out Shape shape)
        {
            var t = transform;
            shape = Shape.Box(t.TransformPoint(center), t.rotation, Vector3.Scale(size * 0.5f, Shape.Abs(t.lossyScale)));
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        internal override bool GetShape(out Shape shape)
        {
            var t = transform; var s = t.lossyScale;
            var c = t.TransformPoint(center);
            shape = Shape.Capsule(c, c, radius * Math.Max(Math.Abs(s.x), MaxAbs(s.y, s.z)));
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        // The axis of the capsule: 0 = X, 1 = Y, 2 = Z.
        public int direction { get; set; } = 1;

        internal override bool GetShape(out Shape shape)
        {
            var t = transform; var s = t.lossyScale;
            Vector3 axis; float along, across;
            if (direction == 0) { axis = Vector3.right; along = Math.Abs(s.x); across = MaxAbs(s.y, s.z); }
            else if (direction == 2) { axis = Vector3.forward; along = Math.Abs(s.z); across = MaxAbs(s.x, s.y); }
            else { axis = Vector3.up; along = Math.Abs(s.y); across = MaxAbs(s.x, s.z); }
            float r = radius * across;
            float half = Math.Max(0f, height * along * 0.5f - r);
            var c = t.TransformPoint(center);
            var dir = t.rotation * axis;
            shape = Shape.Capsule(c - dir * half, c + dir * half, r);
            return true;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override bool GetShape(out Shape shape)
        {
            var mesh = sharedMesh;
            if (mesh == null) { var mf = gameObject.GetComponent<MeshFilter>(); if (mf != null) mesh = mf.sharedMesh; }
            if (mesh == null) { shape = default(Shape); return false; }
            var t = transform; var b = mesh.bounds;
            shape = Shape.Box(t.TransformPoint(b.center), t.rotation, Vector3.Scale(b.extents, Shape.Abs(t.lossyScale)));
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Unity uses the step offset to let a controller climb onto ledges up to that height. This
        /// stub stores and checks it, but Move never reads it.
        /// </summary>
        float stepOffsetValue = 0.3f;
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        // Refused (with a warning) when larger than the capsule's full height, height + 2 * radius.
        public float stepOffset
        {
            get { return stepOffsetValue; }
            set
            {
                if (value > height + radius * 2f) { Debug.LogWarning("Step offset must be less or equal to " + (height + radius * 2f) + "."); return; }
                stepOffsetValue = Math.Max(0f, value);
            }
        }

        // The capsule always stands upright.
        internal override bool GetShape(out Shape shape) { shape = ShapeAt(transform.position); return true; }

        Shape ShapeAt(Vector3 position)
        {
            var t = transform; var s = t.lossyScale;
            float r = radius * MaxAbs(s.x, s.z);
            float half = Math.Max(0f, height * Math.Abs(s.y) * 0.5f - r);
            var c = position + (t.TransformPoint(center) - t.position);
            return Shape.Capsule(c - Vector3.up * half, c + Vector3.up * half, r);
        }

        // Moves by `motion` in small steps; after each step the capsule is pushed out of every solid
        // collider it overlaps, which slides it along walls and floors.
        public CollisionFlags Move(Vector3 motion)
        {
            var flags = CollisionFlags.None;
            var t = transform;
            var start = t.position;
            var pos = start;
            float r = Math.Max(ShapeAt(pos).r, 0.01f);
            int steps = Mathf.Clamp(Mathf.CeilToInt(motion.magnitude / (r * 0.5f)), 1, 64);
            var step = motion / steps;
            // While the controller is outside the scene (inactive, disabled or destroyed), no
            // colliders are gathered, so Move still changes the position but passes through
            // everything. Unity reports an error for a Move on an inactive controller.
            var others = InScene ? Live().FindAll(c => c != this && !c.isTrigger && c.gameObject != gameObject) : new List<Collider>();
            var shapes = new List<Shape>();
            foreach (var c in others) { Shape s; if (c.GetShape(out s)) shapes.Add(s); }
            for (int i = 0; i < steps; i++)
            {
                pos += step;
                for (int pass = 0; pass < 4; pass++)
                {
                    bool pushed = false;
                    var me = ShapeAt(pos);
                    foreach (var other in shapes)
                    {
                        if (!me.bounds.Intersects(other.bounds)) continue;
                        Vector3 at;
                        float d = other.SegmentMin(me.a, me.b, out at) - me.r;
                        if (d > 0.01f) continue;
                        var n = other.Normal(at);
                        if (d < 0f) { pos += n * -d; me = ShapeAt(pos); pushed = true; }
                        else if (Vector3.Dot(step, n) > 1e-6f) continue;
                        flags |= n.y > 0.7f ? CollisionFlags.Below : n.y < -0.7f ? CollisionFlags.Above : CollisionFlags.Sides;
                    }
                    if (!pushed) break;
                }
            }
            t.position = pos;
            collisionFlags = flags;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            velocity = Time.deltaTime > 0f ? (pos - start) / Time.deltaTime : Vector3.zero;
            return flags;
        }
    }
}
