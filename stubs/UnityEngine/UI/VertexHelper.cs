// Stand-in for Unity: UnityEngine.UI.VertexHelper, the vertex and triangle lists a graphic builds its mesh into.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps only a position, a color and the first UV per vertex, where Unity's VertexHelper also
    /// holds further UV channels, normals and tangents.
    /// </summary>
    public class VertexHelper : IDisposable
    {
        internal readonly List<Vector3> positions = new List<Vector3>();
        internal readonly List<Color32> colors = new List<Color32>();
        internal readonly List<Vector2> uv0s = new List<Vector2>();
        internal readonly List<int> indices = new List<int>();

        public int currentVertCount => positions.Count;

        public int currentIndexCount => indices.Count;

        public void Clear()
        {
            positions.Clear();
            colors.Clear();
            uv0s.Clear();
            indices.Clear();
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            positions.Add(position);
            colors.Add(color);
            uv0s.Add(uv0);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.Add(idx0);
            indices.Add(idx1);
            indices.Add(idx2);
        }

        public void Dispose() => Clear();
    }
}
