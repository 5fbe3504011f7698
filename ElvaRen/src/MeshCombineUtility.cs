using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Merges sub-meshes into one mesh: each instance's vertices and normals are moved by its
/// matrix, and its triangles are renumbered after the vertices before it.
/// </summary>
public class MeshCombineUtility
{
	public MeshCombineUtility()
	{
	}

	protected internal MeshCombineUtility(UIntPtr dummy)
	{
	}

	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	/// <summary>
	/// The result has one sub-mesh. The strip flag is accepted for callers that ask for strips; the
	/// triangles are kept as a list either way, which draws the same.
	/// </summary>
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		List<Vector3> vertices = new List<Vector3>();
		List<Vector3> normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();

		for (int i = 0; i < combines.Length; i++)
		{
			MeshInstance combine = combines[i];
			if (combine.mesh == null)
			{
				continue;
			}
			int offset = vertices.Count;
			Vector3[] sourceVertices = combine.mesh.vertices;
			Vector3[] sourceNormals = combine.mesh.normals;
			Vector2[] sourceUv = combine.mesh.uv;
			for (int v = 0; v < sourceVertices.Length; v++)
			{
				vertices.Add(combine.transform.MultiplyPoint(sourceVertices[v]));
				normals.Add(v < sourceNormals.Length ? combine.transform.MultiplyVector(sourceNormals[v]).normalized : Vector3.up);
				uv.Add(v < sourceUv.Length ? sourceUv[v] : Vector2.zero);
			}
			int[] sourceTriangles = combine.mesh.GetTriangles(combine.subMeshIndex);
			for (int t = 0; t < sourceTriangles.Length; t++)
			{
				triangles.Add(sourceTriangles[t] + offset);
			}
		}

		Mesh mesh = new Mesh();
		mesh.name = "Combined Mesh";
		mesh.vertices = vertices.ToArray();
		mesh.normals = normals.ToArray();
		mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
