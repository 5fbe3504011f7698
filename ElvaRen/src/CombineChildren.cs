/*
 * Merges MeshFilter meshes into combined meshes grouped by material, placed in the local space of
 * a target transform. The static Combine does the work: for each qualifying filter it queues one
 * MeshCombineUtility.MeshInstance per material slot and disables that filter's renderer. It then
 * builds one mesh per distinct material through MeshCombineUtility.Combine. As a component, Start
 * combines the object's own active children, and CombineByPrefix calls Combine directly.
 * Serialization stores the two option flags.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour, UnityEngine.IUnitySerializable
{
    /// <summary>
    /// When set, every material slot after the first is sent to the shared dummy material, which
    /// merges the extra submeshes into a single group.
    /// </summary>
    public bool ignoreMaterials = false;

    /// <summary>
    /// A static field shared by all instances; it is created lazily and is not serialized.
    /// </summary>
    private static Material _dummyMaterial;

    /// This script combines all children meshes of the GameObject it is attached to.
    /// The result is a mesh component which contains all children visible in a single draw call.
    ///
    /// Some restrictions:
    ///  - children with renderers that are not enabled are ignored
    ///  - children with meshes that have different materials will result in multiple sub-meshes in the combined output
    public bool generateTriangleStrips = true;

    public CombineChildren()
    {
    }

    protected internal CombineChildren(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Builds the material from the "Diffuse" shader on first use and reuses it after that.
    /// </summary>
    static Material dummyMaterial { get {return _dummyMaterial ?? (_dummyMaterial = new Material(Shader.Find("Diffuse"))); } }
    // ===================

    void Start()
    { 
        // false excludes inactive children, and Combine also skips disabled renderers.
        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>(false);
        // Passing this object's own transform places the result in its local space.
        Combine(filters, transform, generateTriangleStrips, ignoreMaterials);
    }

    
    public static void Combine(MeshFilter[] filters, Transform transform, bool generateTriangleStrips, bool ignoreMaterials)
    {
        // Multiplying by the target's worldToLocalMatrix maps each filter's vertices into the
        // target's space. For example, an unrotated, unscaled child at world (5,0,0) under a
        // target at world (2,0,0) ends up offset by (3,0,0).
        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        Dictionary<Material, List<MeshCombineUtility.MeshInstance>> materialToMesh = new Dictionary<Material, List<MeshCombineUtility.MeshInstance>>();
        MeshCombineUtility.MeshInstance combine;
        for (int i = 0; i < filters.Length; i++)
        {
            combine = new MeshCombineUtility.MeshInstance();

            MeshFilter filter = filters[i];
            Renderer curRenderer = filters[i].renderer;
            combine.mesh = filter.sharedMesh;

            // A filter is skipped if it has no renderer, a disabled renderer, or no mesh.
            // Renderers disabled by an earlier call fall into this case, so calling again does not
            // merge them twice.
            if (curRenderer != null && curRenderer.enabled && combine.mesh != null)
            {
                combine.transform = myTransform * filter.transform.localToWorldMatrix;

                Material[] materials = curRenderer.sharedMaterials;
                if (ignoreMaterials)
                {
                    // The loop starts at 1 so that the first slot keeps its real material.
                    for (int m = 1; m < materials.Length; m++)
                    {
                        materials[m] = dummyMaterial;
                    }
                }

                for (int m = 0; m < materials.Length; m++)
                {
                    // This clamps the slot index to the submeshes that exist: a mesh with 2
                    // submeshes and 3 materials uses submesh indices 0, 1 and 1.
                    combine.subMeshIndex = System.Math.Min(m, combine.mesh.subMeshCount - 1);

                    List<MeshCombineUtility.MeshInstance> objects;
                    // A material seen for the first time, or mapped to a null list, gets a new
                    // list.
                    if (materialToMesh.TryGetValue(materials[m], out objects) && objects != null)
                    {
                        objects.Add(combine);
                    }
                    else
                    {
                        objects = new List<MeshCombineUtility.MeshInstance>();
                        objects.Add(combine);
                        materialToMesh[materials[m]] = objects;
                    }
                }

                // The source renderer is disabled so that only the combined output draws it.
                curRenderer.enabled = false;
            }
        }


        foreach (KeyValuePair<Material, List<MeshCombineUtility.MeshInstance>> de in materialToMesh)
        {
            List<MeshCombineUtility.MeshInstance> elements = de.Value;
            MeshCombineUtility.MeshInstance[] instances = elements.ToArray();

            // With exactly one material, the mesh goes onto the target itself: any missing
            // MeshFilter or MeshRenderer is added first, then the existing mesh and material are
            // replaced. With several materials, each material gets its own "Combined mesh" child.
            // If no filter qualified, nothing is created.
            if (materialToMesh.Count == 1)
            {
                if (transform.GetComponent(typeof(MeshFilter)) == null)
                    transform.gameObject.AddComponent(typeof(MeshFilter));

                if (!transform.GetComponent("MeshRenderer"))
                    transform.gameObject.AddComponent("MeshRenderer");

                MeshFilter filter = (MeshFilter)transform.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);

                transform.renderer.material = de.Key;
                transform.renderer.enabled = true;
            }
            else
            {
                // This child has an identity local transform, so it shares the target's space, and
                // it takes the target's layer.
                GameObject go = new GameObject("Combined mesh");
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = de.Key;
                MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));

                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                go.layer = transform.gameObject.layer;
            }
        }
    }
    // ===================

    public override void Unity_Serialize()
    {
        // Writes generateTriangleStrips, an alignment, ignoreMaterials, and another alignment;
        // Unity_Deserialize reads them back in this same order.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(generateTriangleStrips);
        // Handle alignment
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(ignoreMaterials);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }
    
    public override void Unity_Deserialize()
    {
        // Mirrors Unity_Serialize: each flag is read and followed by an alignment.
        generateTriangleStrips = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        // Handling alignment
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        ignoreMaterials = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }
    
    /// <summary>
    /// Only bool fields are serialized, so there is nothing to remap.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
    }

    /// <summary>
    /// These static accessors take an untyped instance and cast it to CombineChildren.
    /// </summary>
    public static bool ReadGenerateTriangleStrips(object instance)
    {
        return ((CombineChildren)instance).generateTriangleStrips;
    }

    public static void WriteGenerateTriangleStrips(object instance, bool value)
    {
        ((CombineChildren)instance).generateTriangleStrips = value;
    }

    public static bool ReadIgnoreMaterials(object instance)
    {
        return ((CombineChildren)instance).ignoreMaterials;
    }

    public static void WriteIgnoreMaterials(object instance, bool value)
    {
        ((CombineChildren)instance).ignoreMaterials = value;
    }

    public static unsafe long InvokeCombine(long instance, long* args)
    {
        // args[0] is a handle to a pinned MeshFilter array and args[1] is a handle to the
        // Transform. Slots 2 and 3 are each read as one signed byte, and any nonzero value counts
        // as true.
        Combine((MeshFilter[])WinRTBridge.GCHandledObjects.GCHandleToPinnedArrayObject(args[0]),
                (Transform)WinRTBridge.GCHandledObjects.GCHandleToObject(args[1]),
                *(sbyte*)(args + 2) != 0,
                *(sbyte*)(args + 3) != 0);
        return -1L;
    }

    public static unsafe long InvokeGetDummyMaterialHandle(long instance, long* args)
    {
        // Returns a GC handle for the shared dummy material, creating the material first if
        // needed.
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(dummyMaterial);
    }

    /// <summary>
    /// These wrappers resolve the instance GC handle, call the matching method, and return -1 as a
    /// placeholder result.
    /// </summary>
    public static unsafe long InvokeStart(long instance, long* args)
    {
        ((CombineChildren)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((CombineChildren)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((CombineChildren)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((CombineChildren)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
