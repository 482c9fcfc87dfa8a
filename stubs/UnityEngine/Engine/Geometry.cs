// Stand-in for the physics engine's geometry (engine not available): the world shapes of colliders
// (a capsule, which is a sphere when its segment has no length, or an oriented box) with signed
// distance, closest point, outward normal, ray entry (optionally inflated by a radius, for sphere
// casts) and shape-against-shape overlap.
using System;

namespace UnityEngine
{
    internal struct Shape
    {
        public bool isBox;
        public Vector3 a, b;          // capsule segment
        public float r;               // capsule radius
        public Vector3 c, h;          // box centre and half extents
        public Quaternion rot, inv;   // box rotation and its inverse

        public static Shape Capsule(Vector3 a, Vector3 b, float r) { return new Shape { a = a, b = b, r = Math.Max(r, 0f) }; }
        public static Shape Box(Vector3 c, Quaternion rot, Vector3 h)
        {
            return new Shape { isBox = true, c = c, rot = rot, inv = Quaternion.Inverse(rot), h = Abs(h) };
        }

        public Bounds bounds
        {
            get
            {
                if (!isBox)
                {
                    var bb = new Bounds(a, Vector3.zero);
                    bb.Encapsulate(b);
                    bb.extents = bb.extents + new Vector3(r, r, r);
                    return bb;
                }
                var ax = rot * new Vector3(h.x, 0f, 0f);
                var ay = rot * new Vector3(0f, h.y, 0f);
                var az = rot * new Vector3(0f, 0f, h.z);
                var e = Abs(ax) + Abs(ay) + Abs(az);
                return new Bounds(c, e * 2f);
            }
        }

        public Vector3 ToLocal(Vector3 p) { return inv * (p - c); }

        static Vector3 SegmentPoint(Vector3 a, Vector3 b, Vector3 p)
        {
            var ab = b - a;
            float len2 = Vector3.Dot(ab, ab);
            if (len2 < 1e-12f) return a;
            float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
            return a + ab * t;
        }

        public float Sdf(Vector3 p)
        {
            if (!isBox) return (p - SegmentPoint(a, b, p)).magnitude - r;
            var l = ToLocal(p);
            var q = Abs(l) - h;
            var outside = new Vector3(Math.Max(q.x, 0f), Math.Max(q.y, 0f), Math.Max(q.z, 0f)).magnitude;
            return outside + Math.Min(Math.Max(q.x, Math.Max(q.y, q.z)), 0f);
        }

        // The point of the shape nearest to p; p itself when p is inside.
        public Vector3 Closest(Vector3 p)
        {
            if (!isBox)
            {
                var s = SegmentPoint(a, b, p);
                var d = p - s;
                float m = d.magnitude;
                return m <= r ? p : s + d * (r / m);
            }
            var l = ToLocal(p);
            var cl = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
            return c + rot * cl;
        }

        // The outward normal of the surface nearest to p.
        public Vector3 Normal(Vector3 p)
        {
            if (!isBox)
            {
                var d = p - SegmentPoint(a, b, p);
                return d.sqrMagnitude > 1e-12f ? d.normalized : Vector3.up;
            }
            var l = ToLocal(p);
            var q = Abs(l) - h;
            Vector3 n;
            if (q.x > 0f || q.y > 0f || q.z > 0f)
                n = new Vector3(Sign(l.x) * Math.Max(q.x, 0f), Sign(l.y) * Math.Max(q.y, 0f), Sign(l.z) * Math.Max(q.z, 0f)).normalized;
            else if (q.x >= q.y && q.x >= q.z) n = new Vector3(Sign(l.x), 0f, 0f);
            else if (q.y >= q.z) n = new Vector3(0f, Sign(l.y), 0f);
            else n = new Vector3(0f, 0f, Sign(l.z));
            return rot * n;
        }

        // Where a ray from outside first meets the shape grown by `inflate`; false when it misses or
        // starts inside. dir must be normalized.
        public bool RayEntry(Vector3 o, Vector3 dir, float inflate, out float t, out Vector3 normal)
        {
            t = 0f; normal = Vector3.zero;
            if (Sdf(o) - inflate <= 0f) return false;
            if (!isBox)
            {
                if (!CapsuleEntry(o, dir, a, b, r + inflate, out t)) return false;
                normal = Normal(o + dir * t);
                return true;
            }
            var lo = ToLocal(o);
            var ld = inv * dir;
            int axis;
            float best = float.PositiveInfinity; bool hit = false; int bestAxis = -1;
            if (inflate <= 0f)
            {
                if (SlabEntry(lo, ld, h, out best, out axis)) { hit = true; bestAxis = axis; }
            }
            else
            {
                // A box grown by a sphere: three boxes each grown along one axis, and the twelve edges as capsules.
                float tt;
                for (int i = 0; i < 3; i++)
                {
                    var hh = h;
                    if (i == 0) hh.x += inflate; else if (i == 1) hh.y += inflate; else hh.z += inflate;
                    if (SlabEntry(lo, ld, hh, out tt, out axis) && tt < best) { best = tt; hit = true; }
                }
                for (int i = 0; i < 3; i++)
                    for (int s1 = -1; s1 <= 1; s1 += 2)
                        for (int s2 = -1; s2 <= 1; s2 += 2)
                        {
                            Vector3 e0, e1;
                            if (i == 0) { e0 = new Vector3(-h.x, s1 * h.y, s2 * h.z); e1 = new Vector3(h.x, s1 * h.y, s2 * h.z); }
                            else if (i == 1) { e0 = new Vector3(s1 * h.x, -h.y, s2 * h.z); e1 = new Vector3(s1 * h.x, h.y, s2 * h.z); }
                            else { e0 = new Vector3(s1 * h.x, s2 * h.y, -h.z); e1 = new Vector3(s1 * h.x, s2 * h.y, h.z); }
                            if (CapsuleEntry(lo, ld, e0, e1, inflate, out tt) && tt < best) { best = tt; hit = true; }
                        }
            }
            if (!hit) return false;
            t = best;
            var hp = lo + ld * t;
            if (bestAxis >= 0)
            {
                var n = Vector3.zero;
                if (bestAxis == 0) n.x = -Sign(ld.x); else if (bestAxis == 1) n.y = -Sign(ld.y); else n.z = -Sign(ld.z);
                normal = rot * n;
            }
            else
            {
                var cl = new Vector3(Mathf.Clamp(hp.x, -h.x, h.x), Mathf.Clamp(hp.y, -h.y, h.y), Mathf.Clamp(hp.z, -h.z, h.z));
                var n = hp - cl;
                normal = rot * (n.sqrMagnitude > 1e-12f ? n.normalized : -ld);
            }
            return true;
        }

        static bool SlabEntry(Vector3 o, Vector3 d, Vector3 h, out float t, out int axis)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            axis = -1; t = 0f;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
                float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float hi = i == 0 ? h.x : i == 1 ? h.y : h.z;
                if (Math.Abs(di) < 1e-12f)
                {
                    if (oi < -hi || oi > hi) return false;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0f || axis < 0) return false;
            t = tmin;
            return true;
        }

        static bool SphereEntry(Vector3 o, Vector3 d, Vector3 center, float r, out float t)
        {
            t = 0f;
            var oc = o - center;
            float b = Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - r * r;
            float disc = b * b - c;
            if (disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            return t >= 0f;
        }

        static bool CapsuleEntry(Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r, out float t)
        {
            t = float.PositiveInfinity;
            bool hit = false;
            float ts;
            if (SphereEntry(o, d, a, r, out ts)) { t = ts; hit = true; }
            if (SphereEntry(o, d, b, r, out ts) && ts < t) { t = ts; hit = true; }
            var ba = b - a;
            float baba = Vector3.Dot(ba, ba);
            if (baba > 1e-12f)
            {
                var oa = o - a;
                float bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa), rdoa = Vector3.Dot(d, oa), oaoa = Vector3.Dot(oa, oa);
                float A = baba - bard * bard, B = baba * rdoa - baoa * bard, C = baba * oaoa - baoa * baoa - r * r * baba;
                float disc = B * B - A * C;
                if (A > 1e-12f && disc >= 0f)
                {
                    float tc = (-B - (float)Math.Sqrt(disc)) / A;
                    float y = baoa + tc * bard;
                    if (tc >= 0f && y >= 0f && y <= baba && tc < t) { t = tc; hit = true; }
                }
            }
            return hit;
        }

        // The least signed distance to this shape along the segment p0-p1 (convex, so a golden-section search finds it).
        public float SegmentMin(Vector3 p0, Vector3 p1, out Vector3 at)
        {
            var d = p1 - p0;
            if (d.sqrMagnitude < 1e-12f) { at = p0; return Sdf(p0); }
            const float g = 0.618034f;
            float lo = 0f, hi = 1f;
            float x1 = hi - g * (hi - lo), x2 = lo + g * (hi - lo);
            float f1 = Sdf(p0 + d * x1), f2 = Sdf(p0 + d * x2);
            for (int i = 0; i < 40; i++)
            {
                if (f1 <= f2) { hi = x2; x2 = x1; f2 = f1; x1 = hi - g * (hi - lo); f1 = Sdf(p0 + d * x1); }
                else { lo = x1; x1 = x2; f1 = f2; x2 = lo + g * (hi - lo); f2 = Sdf(p0 + d * x2); }
            }
            float tBest = (lo + hi) * 0.5f, fBest = Sdf(p0 + d * tBest);
            float fa = Sdf(p0), fb = Sdf(p1);
            if (fa < fBest) { fBest = fa; tBest = 0f; }
            if (fb < fBest) { fBest = fb; tBest = 1f; }
            at = p0 + d * tBest;
            return fBest;
        }

        public static bool Overlap(Shape s, Shape o)
        {
            if (!s.bounds.Intersects(o.bounds)) return false;
            if (!s.isBox) { Vector3 at; return o.SegmentMin(s.a, s.b, out at) - s.r <= 0f; }
            if (!o.isBox) { Vector3 at; return s.SegmentMin(o.a, o.b, out at) - o.r <= 0f; }
            return BoxBox(s, o);
        }

        // Separating-axis test of two oriented boxes.
        static bool BoxBox(Shape A, Shape B)
        {
            var a = new[] { A.rot * Vector3.right, A.rot * Vector3.up, A.rot * Vector3.forward };
            var b = new[] { B.rot * Vector3.right, B.rot * Vector3.up, B.rot * Vector3.forward };
            var ea = new[] { A.h.x, A.h.y, A.h.z };
            var eb = new[] { B.h.x, B.h.y, B.h.z };
            var R = new float[3, 3];
            var AR = new float[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++) { R[i, j] = Vector3.Dot(a[i], b[j]); AR[i, j] = Math.Abs(R[i, j]) + 1e-6f; }
            var tw = B.c - A.c;
            var t = new[] { Vector3.Dot(tw, a[0]), Vector3.Dot(tw, a[1]), Vector3.Dot(tw, a[2]) };
            for (int i = 0; i < 3; i++)
                if (Math.Abs(t[i]) > ea[i] + eb[0] * AR[i, 0] + eb[1] * AR[i, 1] + eb[2] * AR[i, 2]) return false;
            for (int j = 0; j < 3; j++)
                if (Math.Abs(t[0] * R[0, j] + t[1] * R[1, j] + t[2] * R[2, j]) > ea[0] * AR[0, j] + ea[1] * AR[1, j] + ea[2] * AR[2, j] + eb[j]) return false;
            for (int i = 0; i < 3; i++)
            {
                int i1 = (i + 1) % 3, i2 = (i + 2) % 3;
                for (int j = 0; j < 3; j++)
                {
                    int j1 = (j + 1) % 3, j2 = (j + 2) % 3;
                    float ra = ea[i1] * AR[i2, j] + ea[i2] * AR[i1, j];
                    float rb = eb[j1] * AR[i, j2] + eb[j2] * AR[i, j1];
                    if (Math.Abs(t[i2] * R[i1, j] - t[i1] * R[i2, j]) > ra + rb) return false;
                }
            }
            return true;
        }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
        static float Sign(float f) { return f < 0f ? -1f : 1f; }

        // The world axis-aligned box around a local box seen through a transform.
        internal static Bounds TransformBounds(Transform t, Bounds local)
        {
            var mn = local.min; var mx = local.max;
            var result = new Bounds(t.TransformPoint(mn), Vector3.zero);
            for (int i = 1; i < 8; i++)
                result.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
            return result;
        }
    }
}
