// Replacement for the A* Pathfinding Project's Seeker, Path, OnPathDelegate and SimpleSmoothModifier
// (absent). Seeker.StartPath hands the request to AstarPath.active, which computes it on its next Update;
// the path then goes through the SimpleSmoothModifiers on the Seeker's object and to the callback. A
// newer request from the same Seeker replaces one not yet computed, whose callback then never runs.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        internal Vector3 start, end;
        internal bool error;
        internal Seeker seeker;
        internal OnPathDelegate callback;
    }

    public class Seeker : MonoBehaviour
    {
        internal Path pending;

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback = null)
        {
            var p = new Path { start = start, end = end, seeker = this, callback = callback };
            if (AstarPath.active == null)
            {
                Debug.LogError("There is no AstarPath object in the scene");
                p.error = true;
                return p;
            }
            pending = p;
            AstarPath.active.Enqueue(p);
            return p;
        }

        internal void Finish(Path p)
        {
            pending = null;
            if (!p.error)
                foreach (var m in GetComponents<SimpleSmoothModifier>())
                    if (m.enabled) m.Apply(p);
            if (p.callback != null) p.callback(p);
        }
    }

    // Cuts the path into pieces of at most maxSegmentLength, then pulls each inner point towards the
    // middle of its neighbours (by strength, iterations times); the end points stay.
    public class SimpleSmoothModifier : MonoBehaviour
    {
        const float maxSegmentLength = 2f, strength = 0.5f;
        const int iterations = 2;

        internal void Apply(Path p)
        {
            var v = p.vectorPath;
            if (v.Count < 2) return;
            var pts = new List<Vector3>();
            for (int i = 0; i + 1 < v.Count; i++)
            {
                int n = Mathf.Max(1, Mathf.CeilToInt((v[i + 1] - v[i]).magnitude / maxSegmentLength));
                for (int k = 0; k < n; k++) pts.Add(Vector3.Lerp(v[i], v[i + 1], (float)k / n));
            }
            pts.Add(v[v.Count - 1]);
            for (int it = 0; it < iterations; it++)
            {
                var prev = pts.ToArray();
                for (int i = 1; i + 1 < prev.Length; i++)
                    pts[i] = Vector3.Lerp(prev[i], (prev[i - 1] + prev[i + 1]) * 0.5f, strength);
            }
            v.Clear();
            v.AddRange(pts);
        }
    }
}
