/*
 * In both edit and play mode, draws every vertex normal of this object's mesh as a yellow debug
 * ray each frame, taking the mesh from a MeshFilter or else a SkinnedMeshRenderer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class showNormals : MonoBehaviour
{
    [SerializeField]
    protected Mesh mesh;

    void Update()
    {
        // Lookup runs only while no mesh is set, so an assigned or found mesh is kept.
        if (mesh == null)
        {
            MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
            if (filter != null)
            {
                mesh = filter.sharedMesh;
            }
            else
            {
                SkinnedMeshRenderer skin = (SkinnedMeshRenderer)GetComponent(typeof(SkinnedMeshRenderer));
                if (skin != null)
                {
                    mesh = skin.sharedMesh;
                }
            }
        }
        if (mesh != null)
        {
            for (int i = 0; i < mesh.vertexCount; i++)
            {
                // Vertices get the full transform, while normals get only rotation and scale.
                Debug.DrawRay(transform.localToWorldMatrix.MultiplyPoint3x4(mesh.vertices[i]), transform.localToWorldMatrix.MultiplyVector(mesh.normals[i]), UnityEngine.Color.yellow);
            }
        }
    }
}
