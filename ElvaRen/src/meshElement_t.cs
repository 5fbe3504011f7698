using UnityEngine;

/// <summary>
/// One connected piece of a mesh in a MeshElementGroup: its mesh, centred, and where the centre
/// was.
/// </summary>
public struct meshElement_t
{
	public Vector3 position;
	public Mesh mesh;
}
