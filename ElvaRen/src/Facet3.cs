using UnityEngine;

/// <summary>
/// A triangle given by its three corners.
/// </summary>
public struct Facet3
{
	public Vector3 p1;
	public Vector3 p2;
	public Vector3 p3;
}
