// Stand-in for Unity: Mesh, holding its vertex data.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public Mesh()
        {
        }

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int vertexCount => vertices.Length;
        public int subMeshCount { get; set; } = 1;
        public bool isReadable => true;

        /// <summary>
        /// The submesh argument is ignored: every submesh reports the whole triangle list, starting
        /// at 0.
        /// </summary>
        public uint GetIndexCount(int submesh) => (uint)triangles.Length;
        public uint GetIndexStart(int submesh) => 0;
        public uint GetBaseVertex(int submesh) => 0;

        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0)
                    return new Bounds();
                var b = new Bounds(vertices[0], Vector3.zero);
                foreach (var v in vertices)
                    b.Encapsulate(v);
                return b;
            }
        }

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            colors = new Color[0];
        }

    }
}
