/*
 * Swaps the skinned meshes under this object for static copies and can swap them back. Lock
 * collects each child SkinnedMeshRenderer and keeps its object in _sourceObjects. It has
 * MeshUtilities turn the renderers into MeshFilter copies, hides each source, and records each
 * copy in _bakedObjects at the same index. Revert walks the two lists in step: it re-enables each
 * source, copies render settings back from its copy, then destroys the copy. The serialization
 * hooks persist both lists and the suffix options by hand, and the static Invoke wrappers let
 * bridge code reach Start, Lock, Revert and those hooks through GC handles.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class BakeStaticMesh : MonoBehaviour, UnityEngine.IUnitySerializable
{
    /// <summary>
    /// Lock and Revert never read this flag; it is only serialized and exposed through
    /// ReadShowSuffixOptions and WriteShowSuffixOptions.
    /// </summary>
    [HideInInspector]
    public bool showSuffixOptions = false;    

    
    /// <summary>
    /// Copies created by Lock, where entry i belongs to _sourceObjects[i]. A non-empty list marks
    /// the baked state, and Revert empties it after destroying the copies.
    /// </summary>
    [HideInInspector]
    public List<GameObject> _bakedObjects = new List<GameObject>(0);
       
    /// <summary>
    /// Objects holding the original skinned renderers. Lock fills this list only when it is empty,
    /// so the list survives Revert and is reused by the next Lock, which pairs it by index with the
    /// copies it creates.
    /// </summary>
    [SerializeField]
    protected List<GameObject> _sourceObjects = new List<GameObject>(0);
	
	/// <summary>
	/// Maps each baked object name to its mesh, keeping the first mesh when names repeat.
	/// Unity_Serialize does not write this map.
	/// </summary>
	[SerializeField]
    private Dictionary<string,Mesh> _bakedMeshes = new Dictionary<string,Mesh>(0);

    [HideInInspector]
    public bool setColliderBySuffix = true;

    /// <summary>
    /// Matched together with the text "(Baked)": with "_col", a copy named "Floor_col(Baked)"
    /// counts as a collider object.
    /// </summary>
    [HideInInspector]
    public string suffixColliderName = "_col";

    public BakeStaticMesh()
    {
    }

    protected internal BakeStaticMesh(UIntPtr dummy) : base(dummy)
    {
    }
	
    /// <summary>
    /// In the editor, this bakes automatically only when _sourceObjects is null; outside the
    /// editor, Start never bakes.
    /// </summary>
    void Start()
    {
       if (Application.isEditor && _sourceObjects == null)
           Lock();
    }

    [ContextMenu("Lock")]
    public void Lock()
    {
        // If two or more BakeStaticMesh components share this object, the one whose Lock runs
        // removes itself and stops before baking anything.
        Component[] bakeTypeComponents = gameObject.GetComponents(typeof(BakeStaticMesh));
        if (bakeTypeComponents.Length > 1)
        {
            DestroyImmediate(this);
            return;
        }

        // Already baked: a second bake before Revert would break the index pairing.
        if (_bakedObjects.Count > 0)
            return;

        var skinnedMeshRenderers = MeshUtilities.GetChildSkinnedMeshRenderers(transform);
        // Only the first bake fills the list; later bakes reuse the stored objects.
        if (_sourceObjects.Count == 0)
            for (int i = 0; i < skinnedMeshRenderers.Length; i++)
                _sourceObjects.Add(skinnedMeshRenderers[i].gameObject);


        // Each meshFilters[i] is paired with _sourceObjects[i], so _sourceObjects needs at least
        // as many entries as this array has, in matching order.
        var meshFilters = MeshUtilities.InstantiateAllSkinnedMeshRenderersAsMeshFilters(skinnedMeshRenderers);
        for (int i = 0; i < meshFilters.Length; i++)
        {
            GameObject go = meshFilters[i].gameObject;
			
			if (!_bakedMeshes.ContainsKey (go.name))
				_bakedMeshes.Add(go.name,meshFilters[i].sharedMesh);
			
            _bakedObjects.Add(go);
            // The source is hidden so that only its static copy renders.
            _sourceObjects[i].SetActive(false);
			
            if (setColliderBySuffix)
            {
                // With suffix "_col", "Floor_col(Baked)" loses its MeshFilter and renderer and
                // keeps only its collider, while "Floor(Baked)" loses its collider and keeps its
                // visuals. When setColliderBySuffix is false, the copies stay as created.
                if (go.transform.name.EndsWith(string.Format("{0}(Baked)",suffixColliderName)))
                {
                    DestroyImmediate(go.GetComponent<MeshFilter>());
                    DestroyImmediate(go.renderer);
                }
                else
                {
                    DestroyImmediate(go.collider);
                }
            }
        }
    }

    [ContextMenu("Revert")]
    public void Revert()
    {
        // Undoes Lock pair by pair. On empty lists the loop does nothing, and the method just
        // clears _bakedObjects.
        for (int i = 0; i < _sourceObjects.Count; i++)
        {
            // The count check repeats on each pass. On a mismatch the method logs and returns
            // before touching anything else in that pass, so _bakedObjects is not cleared.
            if (_sourceObjects.Count != _bakedObjects.Count)
            {
                Debug.LogError("Source object \"SkinnedMeshRenderer\" has been modified beyond recovery.");
                return;
            }

            GameObject source = _sourceObjects[i];
            GameObject baked = _bakedObjects[i];

            if (source.renderer == null)
            {
                // A source without a renderer is logged and left inactive, but its copy is still
                // destroyed below.
                Debug.LogError("Source object \"SkinnedMeshRenderer\" has been modified beyond recovery.");
            }
            else
            {
                source.SetActive(true);
                // transfer setting from baked mesh back to created objects

                if (baked != null && baked.renderer != null)
                {
                    // Settings changed on the copy while locked carry back to the source.
                    // Materials are copied only when the copy has at least one, so an empty array
                    // does not wipe the source's materials. The probe anchor is copied only when
                    // light probes are in use.
                    source.renderer.enabled = true;
                    source.renderer.castShadows = baked.renderer.castShadows;
                    source.renderer.receiveShadows = baked.renderer.receiveShadows;
                    if (baked.renderer.sharedMaterials.Length > 0)
                    {
                        source.renderer.sharedMaterials = baked.renderer.sharedMaterials;
                    }
                    source.renderer.useLightProbes = baked.renderer.useLightProbes;
                    if (baked.renderer.useLightProbes)
                    {
                        source.renderer.lightProbeAnchor = baked.renderer.lightProbeAnchor;
                    }
                }
            }

            DestroyImmediate(baked);
        }
        // Emptying the list puts the component back in the unbaked state, so Lock can run again.
        _bakedObjects.Clear();
    }
	
    #region UnityEngine.IUnitySerializable implementation
    /// <summary>
    /// Writes the baked list (count, then each reference), the source list in the same form,
    /// showSuffixOptions, an alignment, setColliderBySuffix, another alignment, and finally
    /// suffixColliderName. A null list is written as count 0, and Unity_Deserialize must read the
    /// fields in exactly this order.
    /// </summary>
    public override void Unity_Serialize()
    {
            // Check if the assignable variable bakedObjects is assigned to.
        if (_bakedObjects == null)
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_bakedObjects.Count);
            for (int i = 0; i < _bakedObjects.Count; i++)
            {
                UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(_bakedObjects[i]);
            }
        }
        // Check if the assignable variable sourceObjects is assigned to.
        if (_sourceObjects == null)
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_sourceObjects.Count);
            for (int i = 0; i < _sourceObjects.Count; i++)
            {
                UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(_sourceObjects[i]);
            }
        }
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(showSuffixOptions);
        // Handle alignment
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(setColliderBySuffix);
        // Handle alignment
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(suffixColliderName);
    }
    
    /// <summary>
    /// Mirrors Unity_Serialize field by field. Both lists are always rebuilt, so after loading they
    /// are never null, and a reference that is not a GameObject becomes null through the "as" cast.
    /// </summary>
    public override void Unity_Deserialize()
    {
        int size;
        int i;
        _bakedObjects = new List<GameObject>(size = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32());
        for (i = 0; i < size; i++)
        {
            _bakedObjects.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject);
        }
        _sourceObjects = new List<GameObject>(size = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32());
        for (i = 0; i < size; i++)
        {
            _sourceObjects.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject);
        }
        showSuffixOptions = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        // Handling alignment
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        setColliderBySuffix = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        // Handling alignment
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        suffixColliderName = (string)(object)UnityEngine.Serialization.SerializedStateReader.Instance.ReadString();
    }
    
    /// <summary>
    /// Swaps each stored reference for the instance that PPtrRemapper maps it to. A result that is
    /// not a GameObject is stored as null, and entries stay at the same index, so the pairing
    /// between the lists is kept.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (_bakedObjects != null)
        {
            for (int i = 0; i < _bakedObjects.Count; i++)
            {
                _bakedObjects[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(
                        _bakedObjects[i]
                    ) as GameObject;
            }
        }
        if (_sourceObjects != null)
        {
            for (int i = 0; i < _sourceObjects.Count; i++)
            {
                _sourceObjects[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(
                        _sourceObjects[i]
                    ) as GameObject;
            }
        }
    }
    #endregion

    /// <summary>
    /// These static accessors take an untyped instance and cast it, so passing any other type
    /// throws InvalidCastException.
    /// </summary>
    public static bool ReadShowSuffixOptions(object instance)
    {
        return ((BakeStaticMesh)instance).showSuffixOptions;
    }

    public static void WriteShowSuffixOptions(object instance, bool value)
    {
        ((BakeStaticMesh)instance).showSuffixOptions = value;
    }

    public static bool ReadColliderBySuffix(object instance)
    {
        return ((BakeStaticMesh)instance).setColliderBySuffix;
    }

    public static void WriteColliderBySuffix(object instance, bool value)
    {
        ((BakeStaticMesh)instance).setColliderBySuffix = value;
    }

    /// <summary>
    /// Each Invoke wrapper turns the instance GC handle back into the component, ignores args, and
    /// returns -1, which carries no result.
    /// </summary>
    public static unsafe long InvokeLock(long instance, long* args)
    {
        ((BakeStaticMesh)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Lock();
        return -1L;
    }

    public static unsafe long InvokeRevert(long instance, long* args)
    {
        ((BakeStaticMesh)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Revert();
        return -1L;
    }

    public static unsafe long InvokeStart(long instance, long* args)
    {
        ((BakeStaticMesh)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((BakeStaticMesh)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((BakeStaticMesh)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((BakeStaticMesh)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
