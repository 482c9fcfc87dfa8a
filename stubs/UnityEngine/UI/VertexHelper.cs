// Stand-in for UnityEngine.UI.VertexHelper (engine not available): keeps the vertices and triangle
// indices a Graphic builds; nothing is drawn from them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return vertices.Count; } }

        internal List<UIVertex> Vertices { get { return vertices; } }

        public void Clear() { vertices.Clear(); indices.Clear(); }
        public void Dispose() { Clear(); }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            var v = UIVertex.simpleVert;
            v.position = position; v.color = color; v.uv0 = uv0;
            vertices.Add(v);
        }
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = vertices.Count;
            for (int i = 0; i < 4; i++) vertices.Add(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }
    }
}
