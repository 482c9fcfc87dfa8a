// Replacement for the A* Pathfinding Project's AstarPath, AstarData and PathLog (absent): the scene
// component that holds the graphs (AstarPath.active while it lives), answers nearest-node queries over
// them and computes the paths Seekers ask for, on its next Update, as the library does off the calling
// frame. Graph data comes from AstarData.DeserializeGraphs in the text form that GridGraph.Read documents.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Pathfinding
{
    public enum PathLog { None, Normal }

    public class AstarData
    {
        public NavGraph[] graphs = new NavGraph[0];

        // Replaces every graph (settings and nodes) with those the data holds.
        public void DeserializeGraphs(byte[] bytes)
        {
            var text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
            var lines = text.Replace("\r", "").Split('\n');
            var read = new List<NavGraph>();
            int i = 0;
            while (i < lines.Length)
            {
                if (lines[i].Trim().Length == 0) { i++; continue; }
                read.Add(GridGraph.Read(lines, ref i));
            }
            graphs = read.ToArray();
        }
    }

    public class AstarPath : MonoBehaviour
    {
        public static AstarPath active;

        public AstarData astarData = new AstarData();
        public PathLog logPathResults = PathLog.Normal;
        public bool showNavGraphs = true;
        public bool showGraphs = true;

        readonly List<Path> queue = new List<Path>();

        void Awake() { active = this; }

        void OnDestroy() { if (active == this) active = null; }

        public NNInfo GetNearest(Vector3 position) { return GetNearest(position, NNConstraint.None); }

        // The best answer over all graphs: the one closest to the position.
        public NNInfo GetNearest(Vector3 position, NNConstraint constraint)
        {
            var best = new NNInfo();
            float bestDist = float.PositiveInfinity;
            foreach (var g in astarData.graphs)
            {
                var info = g.Nearest(position, constraint ?? NNConstraint.None);
                if (info.node == null) continue;
                float d = (info.clampedPosition - position).sqrMagnitude;
                if (d < bestDist) { bestDist = d; best = info; }
            }
            return best;
        }

        internal void Enqueue(Path p) { queue.Add(p); }

        void Update()
        {
            var now = queue.ToArray();
            queue.Clear();
            foreach (var p in now)
            {
                if (p.seeker == null || p.seeker.pending != p) continue;
                var start = GetNearest(p.start, new NNConstraint());
                var graph = start.node != null ? start.node.graph : null;
                if (graph != null) graph.Search(p, start);
                else p.error = true;
                if (logPathResults != PathLog.None)
                    Debug.Log("Path " + (p.error ? "failed" : "completed") + ": " + p.start + " -> " + p.end + ", " + p.vectorPath.Count + " points");
                p.seeker.Finish(p);
            }
        }
    }
}
