// Stand-in for UnityEngine.UI.VertexHelper (engine not available): keeps the vertices a Graphic builds,
// which its mesh overrides read and change; nothing is drawn from them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();

        public int currentVertCount { get { return vertices.Count; } }

        internal List<UIVertex> Vertices { get { return vertices; } }

        public void Clear() { vertices.Clear(); }
        public void Dispose() { Clear(); }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }

        public void AddUIVertexQuad(UIVertex[] verts) { for (int i = 0; i < 4; i++) vertices.Add(verts[i]); }
    }
}
