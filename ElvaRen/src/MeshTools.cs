using System;
using UnityEngine;

/// <summary>
/// Mesh helpers for the static batching pass.
/// </summary>
public class MeshTools
{
	public MeshTools()
	{
	}

	protected internal MeshTools(UIntPtr dummy)
	{
	}

	/// <summary>
	/// Mesh parts a tool may keep or drop; the code names no value.
	/// </summary>
	[Flags]
	public enum MeshFlags
	{
	}

	/// <summary>
	/// A new mesh holding the skinned mesh in its current pose.
	/// </summary>
	public static Mesh BakeSkinnedMesh(SkinnedMeshRenderer skinnedMeshRenderer)
	{
		Mesh mesh = new Mesh();
		MeshUtilities.SkinnedMeshRendererToMesh(skinnedMeshRenderer, ref mesh, false);
		return mesh;
	}

	/// <summary>
	/// Orders the renderer's transparent materials by depth: the farther along z its bounds
	/// centre lies, the earlier in the transparent queue it draws (queues 3000 to 3999).
	/// </summary>
	public static void ComputeSortOrder(Renderer renderer)
	{
		int depth = Mathf.Clamp(Mathf.RoundToInt(renderer.bounds.center.z), 0, 999);
		Material[] materials = renderer.sharedMaterials;
		for (int i = 0; i < materials.Length; i++)
		{
			if (materials[i] != null && materials[i].renderQueue >= RenderQueue.Transparent)
			{
				materials[i].renderQueue = RenderQueue.Transparent + 999 - depth;
			}
		}
	}
}
