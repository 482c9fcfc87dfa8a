// Replacement for the A* Pathfinding Project's grid graph (absent): NavGraph, GridGraph, GraphNode,
// GraphCollision, NNInfo, NNConstraint and GraphHitInfo. A GridGraph is a width x depth grid of square
// nodes of nodeSize world units, centred on `center` in the XZ plane; each node is walkable or not as
// the graph data says. It answers nearest-node queries, line-of-sight casts over its cells and A*
// searches with eight neighbours (a diagonal step only past two walkable side cells).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Pathfinding
{
    public class GraphNode
    {
        internal GridGraph graph;
        internal int x, z;
        internal Vector3 position;
        public bool Walkable { get; internal set; }
    }

    public struct NNInfo
    {
        public GraphNode node;
        public Vector3 clampedPosition;
    }

    // The default constraint accepts walkable nodes only; None accepts every node.
    public class NNConstraint
    {
        internal static readonly NNConstraint None = new NNConstraint { constrainWalkability = false };
        internal bool constrainWalkability = true;
        internal bool Suitable(GraphNode n) { return !constrainWalkability || n.Walkable; }
    }

    public struct GraphHitInfo
    {
        public Vector3 point;
    }

    public class GraphCollision
    {
        public LayerMask heightMask = -1;
    }

    public abstract class NavGraph
    {
        public NNInfo GetNearest(Vector3 position) { return Nearest(position, NNConstraint.None); }
        public abstract NNInfo GetNearestForce(Vector3 position, NNConstraint constraint);
        internal abstract NNInfo Nearest(Vector3 position, NNConstraint constraint);
        internal abstract void Search(Path p, NNInfo start);
    }

    public class GridGraph : NavGraph
    {
        public int width, depth;
        public float nodeSize = 1f;
        public Vector3 center;
        public GraphCollision collision = new GraphCollision();
        GraphNode[] nodes = new GraphNode[0];

        // Graph data, as text (one or more graphs one after another):
        //   grid <width> <depth> <nodeSize> <centerX> <centerY> <centerZ>
        // then <depth> rows of <width> characters, '.' walkable and '#' blocked; the first row is the
        // far edge (largest z), the first character of a row the smallest x.
        internal static GridGraph Read(string[] lines, ref int i)
        {
            var head = lines[i++].Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (head.Length != 7 || head[0] != "grid") throw new FormatException("A* graph data: expected 'grid w d nodeSize cx cy cz', got '" + string.Join(" ", head) + "'");
            Func<int, float> f = k => float.Parse(head[k], CultureInfo.InvariantCulture);
            var g = new GridGraph { width = int.Parse(head[1]), depth = int.Parse(head[2]), nodeSize = f(3), center = new Vector3(f(4), f(5), f(6)) };
            g.nodes = new GraphNode[g.width * g.depth];
            for (int row = 0; row < g.depth; row++, i++)
            {
                var cells = i < lines.Length ? lines[i].Trim() : "";
                if (cells.Length != g.width) throw new FormatException("A* graph data: row " + row + " needs " + g.width + " cells, has '" + cells + "'");
                int z = g.depth - 1 - row;
                for (int x = 0; x < g.width; x++)
                    g.nodes[z * g.width + x] = new GraphNode { graph = g, x = x, z = z, Walkable = cells[x] == '.', position = g.CellCentre(x, z) };
            }
            return g;
        }

        Vector3 Origin { get { return center - new Vector3(width * nodeSize * 0.5f, 0f, depth * nodeSize * 0.5f); } }
        Vector3 CellCentre(int x, int z) { return Origin + new Vector3((x + 0.5f) * nodeSize, 0f, (z + 0.5f) * nodeSize); }
        // Grid coordinates: cell (x, z) spans [x, x+1) x [z, z+1).
        Vector2 ToGrid(Vector3 p) { var o = p - Origin; return new Vector2(o.x / nodeSize, o.z / nodeSize); }
        GraphNode Node(int x, int z) { return x >= 0 && z >= 0 && x < width && z < depth ? nodes[z * width + x] : null; }
        bool Open(int x, int z) { var n = Node(x, z); return n != null && n.Walkable; }

        // The position moved into the node's square (a hair inside its edges, so that it maps back to
        // the node), at the node's height.
        Vector3 ClampTo(GraphNode n, Vector3 p)
        {
            float e = nodeSize * 0.001f, half = nodeSize * 0.5f - e;
            return new Vector3(Mathf.Clamp(p.x, n.position.x - half, n.position.x + half), n.position.y, Mathf.Clamp(p.z, n.position.z - half, n.position.z + half));
        }

        internal override NNInfo Nearest(Vector3 position, NNConstraint constraint)
        {
            if (nodes.Length == 0) return new NNInfo();
            var gp = ToGrid(position);
            var n = Node(Mathf.Clamp(Mathf.FloorToInt(gp.x), 0, width - 1), Mathf.Clamp(Mathf.FloorToInt(gp.y), 0, depth - 1));
            if (!constraint.Suitable(n)) return GetNearestForce(position, constraint);
            return new NNInfo { node = n, clampedPosition = ClampTo(n, position) };
        }

        // The suitable node whose square is closest to the position, however far.
        public override NNInfo GetNearestForce(Vector3 position, NNConstraint constraint)
        {
            var best = new NNInfo();
            float bestDist = float.PositiveInfinity;
            foreach (var n in nodes)
            {
                if (constraint != null && !constraint.Suitable(n)) continue;
                var c = ClampTo(n, position);
                float d = (c - position).sqrMagnitude;
                if (d < bestDist) { bestDist = d; best = new NNInfo { node = n, clampedPosition = c }; }
            }
            return best;
        }

        public bool Linecast(Vector3 a, Vector3 b)
        {
            GraphHitInfo hit;
            return Linecast(a, b, null, out hit);
        }

        // True when the segment a-b (seen from above) enters a blocked cell or leaves the grid, or
        // squeezes diagonally between two blocked cells; hit.point is where it does so.
        public bool Linecast(Vector3 a, Vector3 b, GraphNode hint, out GraphHitInfo hit)
        {
            hit = new GraphHitInfo();
            Vector2 A = ToGrid(a), B = ToGrid(b), d = B - A;
            int x = Mathf.FloorToInt(A.x), z = Mathf.FloorToInt(A.y), ex = Mathf.FloorToInt(B.x), ez = Mathf.FloorToInt(B.y);
            int sx = Math.Sign(d.x), sz = Math.Sign(d.y);
            float tx = sx == 0 ? float.PositiveInfinity : ((sx > 0 ? x + 1 : x) - A.x) / d.x;
            float tz = sz == 0 ? float.PositiveInfinity : ((sz > 0 ? z + 1 : z) - A.y) / d.y;
            float dtx = sx == 0 ? float.PositiveInfinity : Math.Abs(1f / d.x), dtz = sz == 0 ? float.PositiveInfinity : Math.Abs(1f / d.y);
            float t = 0f;
            for (int steps = Math.Abs(ex - x) + Math.Abs(ez - z); ; steps--)
            {
                if (!Open(x, z)) { hit.point = Vector3.Lerp(a, b, t); return true; }
                if (steps <= 0 || (x == ex && z == ez)) return false;
                if (Math.Abs(tx - tz) < 1e-6f)
                {
                    t = tx;
                    if (!Open(x + sx, z) || !Open(x, z + sz)) { hit.point = Vector3.Lerp(a, b, t); return true; }
                    x += sx; z += sz; tx += dtx; tz += dtz; steps--;
                }
                else if (tx < tz) { t = tx; x += sx; tx += dtx; }
                else { t = tz; z += sz; tz += dtz; }
            }
        }

        static readonly int[] DX = { 1, -1, 0, 0, 1, 1, -1, -1 }, DZ = { 0, 0, 1, -1, 1, -1, 1, -1 };

        // A* from the start node to the walkable node nearest the end; the path's points are the node
        // centres, its ends the start and end positions moved onto their nodes.
        internal override void Search(Path p, NNInfo start)
        {
            var goal = GetNearestForce(p.end, new NNConstraint());
            var s = start.node; var e = goal.node;
            var cost = new Dictionary<GraphNode, float> { { s, 0f } };
            var from = new Dictionary<GraphNode, GraphNode>();
            var closed = new HashSet<GraphNode>();
            var open = new SortedSet<Tuple<float, int, GraphNode>>(Comparer<Tuple<float, int, GraphNode>>.Create((l, r) => l.Item1 != r.Item1 ? l.Item1.CompareTo(r.Item1) : l.Item2.CompareTo(r.Item2)));
            int order = 0;
            open.Add(Tuple.Create((s.position - e.position).magnitude, order++, s));
            while (open.Count > 0)
            {
                var cur = open.Min.Item3;
                open.Remove(open.Min);
                if (cur == e) break;
                if (!closed.Add(cur)) continue;
                for (int k = 0; k < 8; k++)
                {
                    var n = Node(cur.x + DX[k], cur.z + DZ[k]);
                    if (n == null || !n.Walkable || closed.Contains(n)) continue;
                    if (k >= 4 && (!Open(cur.x + DX[k], cur.z) || !Open(cur.x, cur.z + DZ[k]))) continue;
                    float c = cost[cur] + (k >= 4 ? 1.41421356f : 1f) * nodeSize;
                    float old;
                    if (cost.TryGetValue(n, out old) && old <= c) continue;
                    cost[n] = c; from[n] = cur;
                    open.Add(Tuple.Create(c + (n.position - e.position).magnitude, order++, n));
                }
            }
            if (!cost.ContainsKey(e)) { p.error = true; return; }
            var points = new List<Vector3>();
            for (var n = e; n != s; n = from[n]) points.Add(n.position);
            points.Add(s.position);
            points.Reverse();
            if (points.Count == 1) points.Add(s.position);
            points[0] = start.clampedPosition;
            points[points.Count - 1] = goal.clampedPosition;
            p.vectorPath.AddRange(points);
        }
    }
}
