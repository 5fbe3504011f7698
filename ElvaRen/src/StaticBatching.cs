/*
 * Merges the renderers under a root object into combined meshes grouped by material. CombineMeshes
 * first filters out renderers that must stay separate. For each new MaterialBatch it collects
 * every submesh that IsSameMaterial accepts and hands them to a MeshBuilder with their
 * local-to-world matrices. It can slice them across sector bounds, recolour, sort and build them
 * into a "_Static_" child of the root. It then strips the original renderers and prunes empty
 * transforms. MaterialBatch.doShadows is static state that CombineMeshes sets first and
 * MaterialBatch.Equals reads, so shadow casting splits batches only while it is on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Grouping key made of a material plus whether the renderer using it casts shadows.
/// </summary>
public class MaterialBatch
{
	public Material material;
	public bool castShadows;

	public MaterialBatch (Material m, bool c){
		material = m;
		castShadows = c;
	}

	public static bool doShadows = true;

	/// <summary>
	/// Both must use the same material object, and castShadows matters only while the static
	/// doShadows is true. For example, one material used by a casting and a non-casting renderer is
	/// equal when doShadows is false and unequal when it is true.
	/// </summary>
	public static bool Equals(MaterialBatch x, MaterialBatch y){
		return(
				x.material == y.material && 	
					(x.castShadows == y.castShadows || !doShadows)
			);
	}	

	/// <summary>
	/// Linear search with Equals above; callers test with this before adding, so materials keeps
	/// one entry per key as doShadows defines it.
	/// </summary>
	public static bool ListContains(List<MaterialBatch> list,MaterialBatch x){
		return(
			list.Find(delegate(MaterialBatch y) { return Equals(x,y); } ) != null
		);
	}
	

protected internal MaterialBatch (System.UIntPtr dummy) {}
/// <summary>
/// Reads two MaterialBatch handles from args at offsets 0 and 8 and returns the boxed result as a
/// new handle.
/// </summary>
public static unsafe long InvokeEquals(long instance, long* args)
{
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)Equals((MaterialBatch)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (MaterialBatch)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((System.IntPtr)args + 8))));
}
}

public class StaticBatching
{
	/// <summary>
	/// A renderer is excluded from batching when it or any of its ancestors carries one of these
	/// components.
	/// </summary>
	private static System.Type[] cannotBatchComponents = new System.Type[] { typeof(TextureOffsetController) , typeof(TextureOffsetRandomizer) , typeof(Animation) , typeof(Rigidbody) };

	public StaticBatching()
	{
	}

	/// <summary>
	/// Walks from t up through every parent and returns true at the first listed component. The log
	/// names the starting transform, not the ancestor that matched.
	/// </summary>
	public static bool IsAnimated(Transform t)
	{
		string name = t.name;
		while (t != null)
		{
			for (int i = 0; i < cannotBatchComponents.Length; ++i)
			{
				Component c = t.GetComponent(cannotBatchComponents[i]);
				if (c != null) 
				{
					Debug.Log(name + " is unbatchable because of " + cannotBatchComponents[i].ToString());
					return true;
				}
			}
			t = t.parent;
		}
		return false;
	}

	/// <summary>
	/// Decides whether b's submesh may join a's batch. Equal batches join only when a's Batch tag
	/// is true, which is the default when the tag is absent. Otherwise, differing shadow settings
	/// reject while doShadows is on. Failing that, materials sharing shader, main texture and
	/// colour join unless a's BatchSimilar tag is set to something other than true.
	/// </summary>
	public static bool IsSameMaterial(MaterialBatch a,MaterialBatch b,bool doShadows)
	{
		if(MaterialBatch.Equals(a,b))
		{
			return a.material.GetTag("Batch",true,"true").ToLower() == "true";
		}
		
		if(a.castShadows != b.castShadows && doShadows)
			return false;

		//Try to combine if don't have same material but it have same shared something else..
		if(a.material.shader == b.material.shader && a.material.mainTexture == b.material.mainTexture && a.material.color == b.material.color)
		{
			if(a.material.GetTag("BatchSimilar",true,"true").ToLower() != "true")
				return false;

			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Deletes t bottom-up when it holds nothing but its Transform (a component count of 1) and has
	/// no children left. An object whose name contains "dummy" in any case survives, and so do its
	/// ancestors.
	/// </summary>
	public static void RemoveEmptyTransforms(Transform t)
	{
		int componentCount = t.gameObject.GetComponents(typeof(Component)).Length;
		if(componentCount == 1)
		{
			int length = t.childCount;
			// Children are visited from the last index, so destroying one does not shift those
			// still to be visited.
			for (int i = length-1;i >= 0;i--) 
			{
				RemoveEmptyTransforms(t.GetChild(i));
			}
			if(t.childCount == 0 && !t.name.ToLower().Contains("dummy"))
			Object.DestroyImmediate(t.gameObject);
		}
	}

	public static bool ContainsExactlyComponents(GameObject go,int count)
	{
		// Counts components on go and all its descendants, inactive ones included. For example, a
		// childless object with only a Transform and a Renderer gives 2.
		Component[] components = go.GetComponentsInChildren(typeof(Component),true);
		return components.Length == count;
	}

	public static void CombineMeshes(GameObject go,List<Bounds> sectors,bool skipTransparent,bool doDepthSorting,bool doSlicing,bool doShadows)
	{
		/* Filter Renderers */
		if(go == null)
			return;

		// Set before any grouping because MaterialBatch.Equals reads this static value.
		MaterialBatch.doShadows = doShadows;
		List<Renderer> renderers = new List<Renderer>(go.GetComponentsInChildren<Renderer>(true));

		//Remove any volume godrays ..
		renderers.RemoveAll(x=>(x.sharedMaterial != null && (x.sharedMaterial.shader.name.Contains("Volume") ||
				                                             x.sharedMaterial.shader.name.Contains("Godray")))); 
		
		renderers.RemoveAll(x=> x.gameObject.name.Contains("MeshBuilder"));
		renderers.RemoveAll(x=> x is ParticleRenderer); //Unity has builtin particle batching
		renderers.RemoveAll(x=> x is ParticleSystemRenderer); //Unity has builtin particle batching
		// Must run before IsAnimated and the tag filters, which read sharedMaterial without a null
		// check.
		renderers.RemoveAll(x=> x.sharedMaterial == null); //No Material found
		renderers.RemoveAll(x=> IsAnimated(x.transform)); //Don't combine animated transforms
		// GetTag falls back to "true" when the tag is absent, so only materials that set the tag
		// to another value are dropped; only the first material is tested.
		renderers.RemoveAll(x=> x.sharedMaterial.GetTag("Merge",true,"true").ToLower() != "true"); //Material opted out of merging
		renderers.RemoveAll(x=> x.sharedMaterial.GetTag("Batch",true,"true").ToLower() != "true"); //Material opted out of batching

		// renderers still holds disabled or meshless renderers so they are removed at the end;
		// sortedRenderer keeps only those that will actually supply a mesh.
		List<Renderer> sortedRenderer = new List<Renderer>(renderers);
		sortedRenderer.RemoveAll(x=> (!x.enabled || !x.gameObject.activeInHierarchy 
		                              || ( x is MeshRenderer && (x.GetComponent<MeshFilter>() == null || x.GetComponent<MeshFilter>().sharedMesh == null ))
		                              || (x is SkinnedMeshRenderer && (x as SkinnedMeshRenderer).sharedMesh == null))); //Find the ones that would be actually batched...


		/* Setup Materials and Meshes  */

		List<MaterialBatch> materials = new List<MaterialBatch>();
		// Each submesh whose MaterialBatch is not yet listed starts a new output object. The inner
		// scan then claims every submesh IsSameMaterial accepts and adds its batch to materials,
		// so that batch never starts an object of its own.
		foreach (Renderer r in sortedRenderer)
		{
			if (r.enabled && r.gameObject.activeInHierarchy)
			{
				Material[] sharedMaterials = r.sharedMaterials;
				int i;
				for (i = 0; i < sharedMaterials.Length; i++)
				{
					MaterialBatch b = new MaterialBatch(sharedMaterials[i],r.castShadows);
					if (!MaterialBatch.ListContains(materials,b))
					{
						materials.Add(b);


						//Go through other renderers...
						List<MeshBuilder.Mesh> _meshes = new List<MeshBuilder.Mesh>();

					
						foreach (Renderer r2 in sortedRenderer)
						{
							Material[] sharedMaterials2 = r2.sharedMaterials;
							int j;
							for (j = 0; j < sharedMaterials2.Length; j++)
							{
								MaterialBatch b2 = new MaterialBatch(sharedMaterials2[j],r2.castShadows);
								if(IsSameMaterial(b,b2,doShadows))
								{
									//Add the material as mergerable.
									if(!MaterialBatch.ListContains(materials,b2))
										materials.Add(b2);
									
								
									// UVs are rescaled by the ratio of the joined material's
									// tiling to the group material's. For example, tiling (2,1)
									// against (1,1) gives (2,1), so a vertex uv of (0.5,0.5)
									// becomes (1,0.5).
									Vector2 scaleFactor = new Vector2(sharedMaterials2[j].mainTextureScale.x / sharedMaterials[i].mainTextureScale.x,sharedMaterials2[j].mainTextureScale.y / sharedMaterials[i].mainTextureScale.y);


									Vector3 scale = r2.transform.lossyScale;
									// A negative scale on an odd number of axes mirrors the mesh,
									// so its winding has to be flipped.
									bool flipFaces = scale.x * scale.y * scale.z < 0.0f;

									Mesh mTemp = null;

									Matrix4x4 l2w = r2.transform.localToWorldMatrix;
							
									if (r2 is MeshRenderer)
									{
										MeshFilter meshFilter = r2.GetComponent<MeshFilter>();
										mTemp = meshFilter.sharedMesh;
									}else if (r2 is SkinnedMeshRenderer)
									{
										SkinnedMeshRenderer smf = r2 as SkinnedMeshRenderer;
										// Skinned renderers contribute a baked mesh from MeshTools
										// instead of their shared mesh.
										mTemp = MeshTools.BakeSkinnedMesh(smf);
									}

									if (mTemp)
									{

										// Material slot j is paired with submesh j of the same
										// mesh.
										if (j >= mTemp.subMeshCount)
											mTemp = null;

										MeshBuilder.Mesh _mesh = new MeshBuilder.Mesh(mTemp,j,l2w,flipFaces);

										foreach(MeshBuilder.Vertex v in _mesh.vertices)
											v.uv = Vector2.Scale(v.uv,scaleFactor);

										_meshes.Add(_mesh);
									}
								}
							}
						}


					

						// A material counts as transparent at queue 3000 or above, or with a Queue
						// tag of Transparent. An AlphaTest tag then overrides both the name prefix
						// and the reference axis.
						bool transparent = sharedMaterials[i].renderQueue >= RenderQueue.Transparent || sharedMaterials[i].GetTag("Queue",true) == "Transparent";
						bool cutout = sharedMaterials[i].GetTag("Queue",true) == "AlphaTest";
						// These three tags default to empty, which leaves their steps below
						// switched off.
						string batchFlag = sharedMaterials[i].GetTag("BatchFlag",true,string.Empty);
						string batchColorNormal = sharedMaterials[i].GetTag("BatchColorNormal",true,string.Empty);
						string batchStrip = sharedMaterials[i].GetTag("BatchStrip",true,string.Empty);

						Vector3 refAxis =  	transparent ? Vector3.back : Vector3.left;
						string flag = transparent ? "ALPHA_" : "SOLID_";							

						if(cutout)
						{
							refAxis = Vector3.forward;
							flag = "CUTOUT_";
						}
						
						
						// The output object sits under the root at the world origin, with identity
						// world rotation and unit local scale.
						GameObject _go = new GameObject("_Static_" + flag + sharedMaterials[i].name);
						_go.isStatic = true;
						Transform t = _go.transform;

						t.parent = go.transform;
						t.position = Vector3.zero;
						t.rotation = Quaternion.identity;
						t.localScale = Vector3.one;



						MeshBuilder builder = new MeshBuilder(t,sharedMaterials[i]);

						if(batchFlag != string.Empty)
						{
							// Only a copy of the material receives the keyword, so the shared
							// material asset is left unchanged.
							builder.material = Object.Instantiate(sharedMaterials[i]) as Material;
							builder.material.EnableKeyword(batchFlag);
						}

						if(batchStrip != string.Empty)
						{
							batchStrip = batchStrip.ToUpperInvariant();
							// BatchStrip is a comma-separated list matched after upper-casing. For
							// example, "normal,uv1" clears the Normal and UV1 flags of buildData.
							// Entries are compared whole, so spaces around commas prevent a match.
							string[] props = batchStrip.Split(',');
							for(int j = 0 ; j < props.Length ; j++)
							{
								if(props[j] == "NORMAL")
									builder.buildData &= ~(MeshBuilder.BuildData.Normal);

								if(props[j] == "TANGENT")
									builder.buildData &= ~(MeshBuilder.BuildData.Tangent);

								if(props[j] == "COLOR")
									builder.buildData &= ~(MeshBuilder.BuildData.Color);

								if(props[j] == "UV")
									builder.buildData &= ~(MeshBuilder.BuildData.UV);

								if(props[j] == "UV1")
									builder.buildData &= ~(MeshBuilder.BuildData.UV1);
							}
						}

						if(doSlicing)
						{
							// Runs backwards because a split mesh is removed at k and its pieces
							// are appended at the end, beyond the indices still to be visited.
							for (int k = _meshes.Count - 1;k >= 0 ;--k)
							{
								MeshBuilder.Mesh m = _meshes[k];
								Bounds mBound = m.bounds;
								int containCount = 0;
								// containCount counts the sectors the bounds intersect and resets
								// to 0 as soon as one sector holds both corners. For example,
								// bounds crossing into two sectors, neither holding both corners,
								// give 2 and are split with SplitMesh. Bounds lying inside one
								// sector stay whole.
								foreach(Bounds sector in sectors)
								{
									if(sector.Contains(mBound.min) && sector.Contains(mBound.max))
									{
										containCount = 0;
										break;
									}else if(sector.Intersects(mBound)){
										++containCount;
									}
								}

								if(containCount > 1)
								{
									_meshes.RemoveAt(k);
									List<MeshBuilder.Mesh> children = builder.SplitMesh(m,sectors);
									if(transparent)
									{
										foreach(MeshBuilder.Mesh m2 in children)
											m2.forceChunk = true;
									}
									_meshes.AddRange(children);
								}
							}
						}

						// BatchColorNormal has four characters, one for each output channel r, g,
						// b, a. R, G, B or A copies that source colour channel; X, Y or Z copies
						// that normal component, remapped from -1..1 to 0..1. Any other character
						// leaves the channel at 0. For example, "XYZR" turns normal (0,0,1) into r
						// 0.5, g 0.5, b 1 and moves the old red into alpha.
						if(batchColorNormal != string.Empty && batchColorNormal.Length == 4)
						{
							batchColorNormal = batchColorNormal.ToUpperInvariant();
							Matrix4x4 colorMat = Matrix4x4.zero;
							Matrix4x4 normMat = Matrix4x4.zero;
							for(int j = 0; j < 4 ; ++j)
							{
								if(batchColorNormal[j] == 'R')
									colorMat[j,0] = 1;	
								else if(batchColorNormal[j] == 'G')
									colorMat[j,1] = 1;	
								else if(batchColorNormal[j] == 'B')
									colorMat[j,2] = 1;	
								else if(batchColorNormal[j] == 'A')
									colorMat[j,3] = 1;	

								else if(batchColorNormal[j] == 'X')
									normMat[j,0] = 1;	
								else if(batchColorNormal[j] == 'Y')
									normMat[j,1] = 1;	
								else if(batchColorNormal[j] == 'Z')
									normMat[j,2] = 1;	
							}
							Vector3 half = new Vector3(0.5f,0.5f,0.5f);
							foreach(MeshBuilder.Mesh m in _meshes)
							{
								foreach(MeshBuilder.Vertex v in m.vertices)
								{
									Vector4 oldCol = v.color;
									Vector3 oldNorm = v.normal * 0.5f + half;
									v.color.r = Vector3.Dot(oldNorm,normMat.GetRow(0)) + Vector4.Dot(oldCol,colorMat.GetRow(0));
									v.color.g = Vector3.Dot(oldNorm,normMat.GetRow(1)) + Vector4.Dot(oldCol,colorMat.GetRow(1));
									v.color.b = Vector3.Dot(oldNorm,normMat.GetRow(2)) + Vector4.Dot(oldCol,colorMat.GetRow(2));
									v.color.a = Vector3.Dot(oldNorm,normMat.GetRow(3)) + Vector4.Dot(oldCol,colorMat.GetRow(3));
								}
							}
						}

						// With more than two sectors, each sector builds its own section from the
						// meshes whose bounds intersect it. Taken meshes leave _meshes, so a mesh
						// touching several sectors goes only to the first in list order.
						// sectorCount advances even for empty sectors, so suffix numbers follow
						// the sector list.
						if(sectors != null && sectors.Count > 2)
						{	
							int sectorCount = 0;
							foreach(Bounds sector in sectors)
							{
								List<MeshBuilder.Mesh> sectorList = _meshes.FindAll(x => x.bounds.Intersects(sector));
									_meshes.RemoveAll(x=> sectorList.Contains(x));
								if(sectorList.Count > 0)
								{
									builder.nameSuffix = "_Section" + sectorCount;
									builder.SortFor2DGame(sectorList,transparent);

									// Walks from the end, replacing each mesh with the pieces
									// DepthSortMesh returns. The pieces are appended after the
									// current index, so none is sorted twice. Transparent batches
									// skip this step.
									if(doDepthSorting && !transparent)
									for(int idx = sectorList.Count - 1; idx >= 0 ; --idx)
									{
									 	MeshBuilder.Mesh m = sectorList[idx];
										sectorList.RemoveAt(idx);
										sectorList.AddRange(builder.DepthSortMesh(m,refAxis,transparent));
									}

									builder.Build(sectorList);
								}
								++sectorCount;
							}
						}else if(_meshes.Count > 0){
						
							builder.SortFor2DGame(_meshes,transparent);
							// Same end-first replacement as in the sector branch above.
							if(doDepthSorting && !transparent)
							for(int idx = _meshes.Count - 1; idx >= 0 ; --idx)
							{
								
								MeshBuilder.Mesh m = _meshes[idx];
								_meshes.RemoveAt(idx);
								_meshes.AddRange(builder.DepthSortMesh(m,refAxis,transparent));
							}

							builder.Build(_meshes);
						}

						t.gameObject.isStatic = true;
					
						// Every child under t gets its mesh optimized, the shadow setting of the
						// renderer r that started the group, static marking and a sort order from
						// MeshTools.
						for (int j = 0 ; j < t.childCount ; ++j)
						{
							Transform t2 = t.GetChild(j);
							MeshFilter mf = t2.GetComponent<MeshFilter>();
							if(mf)
							{
								Mesh m = mf.sharedMesh;
								if(m)
									m.Optimize();
							}
							t2.renderer.castShadows = r.renderer.castShadows;
							t2.gameObject.isStatic = true;
							MeshTools.ComputeSortOrder(t2.renderer);

						}
					}
				}
			}
		}

		/* Remove original mesh object */

		foreach(Renderer r in renderers)
		{
			// Every filtered renderer is removed, including disabled and meshless ones. The
			// MeshFilter goes first, so an object left with only its Transform and Renderer and no
			// children counts exactly 2 and is destroyed whole; otherwise only the Renderer is
			// removed.
			MeshFilter mesh = r.GetComponent<MeshFilter>();
			if(mesh)
				Object.DestroyImmediate(mesh);

			if(ContainsExactlyComponents(r.gameObject,2))
				Object.DestroyImmediate(r.gameObject);
			else
				Object.DestroyImmediate(r);
		}

		// Runs last, so objects emptied by the loop above are pruned.
		RemoveEmptyTransforms(go.transform);			
	}

protected internal StaticBatching (System.UIntPtr dummy) {}
public static unsafe long InvokeHasVolumeShader(long instance, long* args)
{
// Repeats the volume and godray shader test from the first renderer filter and returns the boolean
// as a handle.
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)(((Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)).sharedMaterial != null && (((Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)).sharedMaterial.shader.name.Contains("Volume") || ((Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)).sharedMaterial.shader.name.Contains("Godray"))));
}

public static unsafe long InvokeIsMeshBuilderObject(long instance, long* args)
{
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)(((Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)).gameObject.name.Contains("MeshBuilder")));
}

public static unsafe long InvokeIsParticleRenderer(long instance, long* args)
{
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)((object)((Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)) is ParticleRenderer));
}

public static unsafe long InvokeIsParticleSystemRenderer(long instance, long* args)
{
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)((object)((Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)) is ParticleSystemRenderer));
}

public static unsafe long InvokeHasNoMaterial(long instance, long* args)
{
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)(((Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)).sharedMaterial == null));
}

public static unsafe long InvokeIsAnimatedRenderer(long instance, long* args)
{
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)IsAnimated(((Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)).transform));
}

public static unsafe long InvokeIsMergeDisabled(long instance, long* args)
{
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)(((Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)).sharedMaterial.GetTag("Merge",true,"true").ToLower() != "true"));
}

public static unsafe long InvokeIsSkippableRenderer(long instance, long* args)
{
Renderer x = (Renderer)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
// Same condition sortedRenderer uses to drop renderers that would not supply a mesh.
bool skip = !x.enabled || !x.gameObject.activeInHierarchy
	|| (x is MeshRenderer && (x.GetComponent<MeshFilter>() == null || x.GetComponent<MeshFilter>().sharedMesh == null))
	|| (x is SkinnedMeshRenderer && (x as SkinnedMeshRenderer).sharedMesh == null);
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)skip);
}

public static unsafe long InvokeContainsExactlyComponents(long instance, long* args)
{
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)ContainsExactlyComponents((GameObject)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), *(int*)((System.IntPtr)args + 8)));
}

public static unsafe long InvokeIsAnimated(long instance, long* args)
{
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)IsAnimated((Transform)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
}

public static unsafe long InvokeIsSameMaterial(long instance, long* args)
{
// The third argument is read as a single byte at offset 16, and any non-zero value means true.
return WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)IsSameMaterial((MaterialBatch)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (MaterialBatch)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((System.IntPtr)args + 8)), *(sbyte*)((System.IntPtr)args + 16) != 0));
}

public static unsafe long InvokeRemoveEmptyTransforms(long instance, long* args)
{
RemoveEmptyTransforms((Transform)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
return -1L;
}
}
