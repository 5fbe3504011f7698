using UnityEngine;
using System;
using System.Collections.Generic;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Lemmy combined tentacle.
	/// A game object whose skinned mesh renderer draws a number of tentacles combined into one mesh.
	/// </summary>
	public class LemmyCombinedTentacle : MonoBehaviour
	{	
		protected internal LemmyCombinedTentacle(System.UIntPtr dummy) : base(dummy) { }
		private int		_numberOfTentacles;
		private SkinnedMeshRenderer renderer;
		private Mesh	combinedMesh;
		
		public Tentacle[] Tentacles;
		
		#region Initialize
		/// <summary>
		/// Adds a SkinnedMeshRenderer and keeps the object across scene loads.
		/// </summary>
		void Awake ()
		{
			//Ensure there's a skinned mesh renderer:
			gameObject.AddComponent<SkinnedMeshRenderer>();
			renderer = GetComponent<SkinnedMeshRenderer>();
			
			//Move to GFX
			OrganizeSceneHierachy.MoveToLemmyGFX(gameObject);
			
			DontDestroyOnLoad(gameObject);
		}
		
		/// <summary>
		/// Creates a combined tentacle
		/// </summary>
		/// <returns>
		/// The combined tentacle.
		/// </returns>
		/// <param name='tentacleCount'>
		/// Tentacle count.
		/// </param>
		public static LemmyCombinedTentacle Create(int tentacleCount)
		{
			GameObject tentacleGO = new GameObject("CombinedTentacles");
			tentacleGO.AddComponent<LemmyCombinedTentacle>();
			DontDestroyOnLoad(tentacleGO);
			
			LemmyCombinedTentacle retVal = tentacleGO.GetComponent<LemmyCombinedTentacle>();
			tentacleGO.layer = LayerMask.NameToLayer("LemmyTentacles");

			retVal._numberOfTentacles = tentacleCount;
			retVal.Tentacles = new Tentacle[tentacleCount];
			
			return retVal;
		}
		#endregion
		
		/// <summary>
		/// Creates the combined tentacle based on the prefab that was provided
		/// </summary>
		/// <param name='prefab'>
		/// Prefab.
		/// </param>
		public void CreateBasedOn(Tentacle prefab)
		{
			CombineInstance[] combineInstances = new CombineInstance[_numberOfTentacles];
			// Capacity assumes about 11 bones per tentacle; more only makes the list grow.
			List<Transform> bones = new List<Transform>(_numberOfTentacles * 11);
			
			for (var i = 0; i < combineInstances.Length; i++)
			{
				// One hidden copy of the prefab per tentacle; its bones still drive the combined
				// mesh.
				Tentacles[i] = Instantiate(prefab) as Tentacle;
				
				DontDestroyOnLoad(Tentacles[i]);
				
				SkinnedMeshRenderer skinned = (Tentacles[i].renderer as SkinnedMeshRenderer);
				combineInstances[i].mesh = skinned.sharedMesh;
				skinned.gameObject.SetActive(false);
				
				bones.AddRange(skinned.bones);
			}
			
			// combine meshes and destroy mesh 
			combinedMesh = new Mesh();
			combinedMesh.name = "Tentacle Combined Mesh";
			
			// Merged into one submesh, so one material serves all tentacles; transforms are
			// skipped because the bones do the placing.
			combinedMesh.CombineMeshes(combineInstances, true, false);
			
			combinedMesh.Optimize();
			
			// Frees an earlier combined mesh when this is called again.
			if (renderer.sharedMesh != null)
				GameObject.Destroy(renderer.sharedMesh);
			
			renderer.sharedMesh = combinedMesh;
			renderer.updateWhenOffscreen = true;
			
			// Only when a previous bone set of the same size exists are the new bones moved onto
			// the old bone positions.
			if (renderer.bones.Length == bones.Count)
			{
				//Ensure that these are going to result in the same "spatial pose" as the default mesh
				//See Mesh.bindpose
				for (int i=0; i<bones.Count; i++){
					bones[i].position = renderer.bones[i].position;
				}
			}
			
			renderer.sharedMaterial = Tentacles[0].renderer.sharedMaterial;
			renderer.bones = bones.ToArray();
		}
	}
}
