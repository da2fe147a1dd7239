using UnityEngine;

namespace UnityStandardAssets.Water
{
    /// <summary>
    /// Holds a mesh together with arrays of its vertices and normals; Update writes the arrays back
    /// to the mesh after they are edited.
    /// </summary>
    public class MeshContainer
    {
        public Mesh mesh;
        public Vector3[] vertices;
        public Vector3[] normals;

        public MeshContainer(Mesh m)
        {
            mesh = m;
            vertices = m.vertices;
            normals = m.normals;
        }

        public void Update()
        {
            mesh.vertices = vertices;
            mesh.normals = normals;
        }
    }
}
