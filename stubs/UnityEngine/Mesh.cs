// Stand-in for the Unity engine's Mesh, MeshFilter and renderers: a mesh keeps its vertices, UVs
// and triangles and computes its normals; nothing is drawn.
namespace UnityEngine
{
    public sealed partial class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];

        public int vertexCount
        {
            get { return vertices.Length; }
        }

        /// <summary>Each vertex's normal is the normalized sum of its triangles' face normals
        /// (clockwise winding faces the viewer, as in Unity).</summary>
        public void RecalculateNormals()
        {
            var result = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i];
                int b = triangles[i + 1];
                int c = triangles[i + 2];
                Vector3 face = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                result[a] += face;
                result[b] += face;
                result[c] += face;
            }
            for (int i = 0; i < result.Length; i++)
            {
                result[i].Normalize();
            }
            normals = result;
        }

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
            normals = new Vector3[0];
        }
    }

    public partial class MeshFilter : Component
    {
        public Mesh mesh { get; set; }

        public Mesh sharedMesh
        {
            get { return mesh; }
            set { mesh = value; }
        }
    }

    public partial class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public partial class MeshRenderer : Renderer
    {
    }
}
