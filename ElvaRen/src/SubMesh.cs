using UnityEngine;

/// <summary>
/// A piece split off a mesh, with its vertices centred and the offset they were moved by.
/// </summary>
public struct SubMesh
{
	public Vector3 localPosition;
	public Mesh mesh;
}
