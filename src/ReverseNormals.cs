/*
 * Turns a mesh inside out at Start so it shows from the inside. Every normal is negated, and each
 * triangle's first two indices are swapped to reverse its winding. A MeshCollider is then added if
 * AddCollider is set.
 */
using UnityEngine;
 
[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour {
    public bool AddCollider = true;
	// Use this for initialization
	void Start () {
        MeshFilter filter = (MeshFilter)this.GetComponent(typeof(MeshFilter));
        if (filter != null)
        {
            // Reading filter.mesh gives this object its own mesh instance, so the shared asset is
            // not edited.
            Mesh mesh = filter.mesh;
 
            // Normals
            Vector3[] normals = mesh.normals;
            for (int i=0;i<normals.Length;i++)
                normals[i] *= -1;
            mesh.normals = normals;
 
            // Triangles
            for (int m=0;m<mesh.subMeshCount;m++)
            {
                int[] triangles = mesh.GetTriangles(m);
                for (int i=0;i<triangles.Length;i+=3)
                {
                    int temp = triangles[i + 0];
                    triangles[i + 0] = triangles[i + 1];
                    triangles[i + 1] = temp;
                }
                mesh.SetTriangles(triangles,m);
            }
        }
        if(AddCollider)
            this.gameObject.AddComponent<MeshCollider>();
	}
}
