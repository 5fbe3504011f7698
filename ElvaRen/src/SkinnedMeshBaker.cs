/*
 * Bake, run from the component's context menu, takes the SkinnedMeshRenderers that
 * FindObjectsOfType returns, disables each one, converts it to a mesh through MeshUtilities, and
 * splits that mesh into submeshes. Each submesh becomes a static MeshRenderer object under a
 * "bakedParent" child of this object. The two lists record the created objects and the disabled
 * renderers, and Reset uses them to destroy the former and re-enable the latter.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;

//Attach this script as a parent to the gameobject fitted with the SkinnedMeshRendered.
public sealed class SkinnedMeshBaker: MonoBehaviour, IUnitySerializable{
	[HideInInspector]
		public readonly List<GameObject> bakedObjects = new List<GameObject>(0);
	
	[HideInInspector]
		public readonly List<SkinnedMeshRenderer> skinnedMeshRenderers = new List<SkinnedMeshRenderer>(0);


	[ContextMenu("Bake")]
	public void Bake()
	{
		bakedObjects.Clear();
		this.skinnedMeshRenderers.Clear();
		
		SkinnedMeshRenderer[] skinnedMeshRenderers = (SkinnedMeshRenderer[])FindObjectsOfType(typeof(SkinnedMeshRenderer));

		//container holding all baked objects to keep hierarchy neat
		GameObject bakedParent = new GameObject("bakedParent");

		// The container is parented and recorded only when renderers were found, with an identity
		// local transform so it sits exactly at this object.
		if (skinnedMeshRenderers.Length > 0){
		
			
			bakedParent.transform.parent 		= transform;
			bakedParent.transform.localPosition = Vector3.zero;
			bakedParent.transform.localRotation = Quaternion.identity;
			bakedParent.transform.localScale 	= Vector3.one;
			
			bakedObjects.Add(bakedParent);
		}
					
		for (int i = 0; i < skinnedMeshRenderers.Length; i++)
		{
			this.skinnedMeshRenderers.Add(skinnedMeshRenderers[i]);
			
			// Disabling the source instead of destroying it lets Reset bring the animated mesh
			// back.
			skinnedMeshRenderers[i].enabled = false;
				
			Mesh bakedMesh = new Mesh();
			MeshUtilities.SkinnedMeshRendererToMesh(skinnedMeshRenderers[i], ref bakedMesh, false);
				
			//we need to split the mesh up into submeshes again to ensure unique materials on the meshrenderers after baking			
			SubMesh[] subMeshes = MeshUtilities.SplitIntoSubmeshes(skinnedMeshRenderers[i].transform, bakedMesh);
			
			for (int j = 0; j < subMeshes.Length; j++)
			{
				SubMesh subMesh = subMeshes[j];
					
				GameObject tempGameObject = new GameObject(string.Format("subMesh{0}", j), typeof(MeshRenderer));
				
				MeshFilter tempMeshFilter = (MeshFilter)tempGameObject.AddComponent(typeof(MeshFilter));
			
				tempMeshFilter.sharedMesh = subMesh.mesh;
					
											
				tempGameObject.transform.position = transform.position + subMesh.localPosition;
								
				// Each submesh object receives the source renderer's whole material array.
				tempGameObject.renderer.materials = skinnedMeshRenderers[i].renderer.materials;
				
				tempGameObject.transform.parent  = bakedParent.transform;
				// Assigning the parent above keeps the world position, so this offset by the
				// skinned renderer's parent position is applied in world space.
				tempGameObject.transform.position += skinnedMeshRenderers[i].transform.parent.position;
				
				tempGameObject.isStatic = true;
					
				bakedObjects.Add(tempGameObject);
			}
		}
	}	
	[ContextMenu("Reset")]
	public void Reset()
	{
		//destroy all leftover baked objects
		if (bakedObjects.Count > 0){
			for (int i = 0; i < bakedObjects.Count; i++)
			{
				// DestroyImmediate also works outside play mode, where these context-menu commands
				// can be run.
				DestroyImmediate(bakedObjects[i]);
			}
		}
		bakedObjects.Clear();
		
		//restore skinnedmeshrenderers
		if (skinnedMeshRenderers.Count > 0){
			for (int i = 0; i < skinnedMeshRenderers.Count; i++)
			{
				skinnedMeshRenderers[i].enabled = true;
			}
		}
		skinnedMeshRenderers.Clear();
	}//Reset	

		public override void Unity_Serialize(){
		}
		public override void Unity_Deserialize(){
		}
		public override void Unity_RemapPPtrs(){

		}
}
