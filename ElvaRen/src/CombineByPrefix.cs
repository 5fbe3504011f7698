/*
 * Sorts the meshes under an object by name prefix and merges each group into its own child object.
 * PrefixCombineType holds one rule: a prefix, plus whether that group's merged mesh becomes a
 * MeshCollider. CombineByPrefix.Combine first turns child skinned meshes into MeshFilter copies,
 * then puts each child MeshFilter into the first rule whose prefix matches, or into a final
 * catch-all group. It then hands each group to CombineChildren.Combine under a new child. The
 * serialization hooks store the rules as a count followed by one record per rule.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class PrefixCombineType : UnityEngine.IUnitySerializable
{
    /// <summary>
    /// Compared with StartsWith against the start of each child's name; a null prefix makes
    /// StartsWith throw ArgumentNullException.
    /// </summary>
    public string prefix;
    /// <summary>
    /// When set, Combine hides this group's combined renderer and adds a MeshCollider that uses the
    /// combined mesh.
    /// </summary>
    public bool toCollider;

    public PrefixCombineType()
    {
    }

    protected internal PrefixCombineType(UIntPtr dummy)
    {
    }

    /// <summary>
    /// Each record is the prefix, then toCollider, then an alignment. Unity_Deserialize reads them
    /// back in the same order, and CombineByPrefix writes and reads the rules as a run of these
    /// records.
    /// </summary>
    virtual public void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(prefix);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(toCollider);
        // Handle alignment
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }
    
    virtual public void Unity_Deserialize()
    {
        prefix = (string)(object)UnityEngine.Serialization.SerializedStateReader.Instance.ReadString();
        toCollider = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        // Handling alignment
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }
    
    /// <summary>
    /// The rule holds no object references, so there is nothing to remap.
    /// </summary>
    virtual public void Unity_RemapPPtrs()
    {
    }

    /// <summary>
    /// These wrappers resolve the instance GC handle, call the matching hook, and return -1 as a
    /// placeholder result.
    /// </summary>
    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((PrefixCombineType)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((PrefixCombineType)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((PrefixCombineType)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}

public class CombineByPrefix : MonoBehaviour, UnityEngine.IUnitySerializable
{
    /// <summary>
    /// The order of the rules matters, because each name goes to the first rule whose prefix
    /// matches.
    /// </summary>
    public PrefixCombineType[] prefixGroups;

    public CombineByPrefix()
    {
    }

    protected internal CombineByPrefix(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// This method is private; it is reached through the context menu and InvokeCombine.
    /// </summary>
    [ContextMenu("Combine")]
    private void Combine()
    {

        // If this object has more than one CombineByPrefix, the running one removes itself instead
        // of combining twice.
        Component[] bakeTypeComponents = gameObject.GetComponents(typeof(CombineByPrefix));
        if (bakeTypeComponents.Length > 1 )
        {
            DestroyImmediate(this);
            return;
        }
 
        var skinnedMeshRenderers = MeshUtilities.GetChildSkinnedMeshRenderers(transform);
        var skinedMeshFilters = MeshUtilities.InstantiateAllSkinnedMeshRenderersAsMeshFilters(skinnedMeshRenderers);
        var meshFilters = MeshUtilities.GetChildMeshFilters(transform);

        // There is one list per rule plus one extra at index prefixGroups.Length for names that
        // match no rule. With two rules, indices 0 and 1 hold matches and index 2 holds the rest.
        List<List<MeshFilter>> groups = new List<List<MeshFilter>>(0);
        for (int i = 0; i < prefixGroups.Length + 1; i++)
        {
            groups.Add(new List<MeshFilter>(0));
        }

        for (int i = 0; i < meshFilters.Length; i++)
        {
            MeshFilter meshFilter = meshFilters[i];
            string name = meshFilter.transform.name;
            bool added = false;
            // Every source is deactivated. CombineChildren.Combine checks only renderer.enabled,
            // so inactive objects are still merged.
            meshFilter.gameObject.SetActive(false);

            // The first match wins: with rules "Wall" then "Wall_col", the name "Wall_col3" goes
            // to group 0.
            for (int j = 0; j < prefixGroups.Length; j++)
            {
                if (!name.StartsWith(prefixGroups[j].prefix))
                    continue;
                groups[j].Add(meshFilter);
                added = true;
                break;
            }

            if (!added)
                groups[prefixGroups.Length].Add(meshFilter);
        }

        GameObject[] children = new GameObject[groups.Count];

        for (int i = 0; i < groups.Count; i++)
        {
            // Creates one child per group, named "Combined mesh0", "Combined mesh1" and so on, at
            // this object's origin with no rotation.
            children[i] = new GameObject(string.Format("Combined mesh{0}",i));
            children[i].transform.parent = transform;
            children[i].transform.localPosition = Vector3.zero;
            children[i].transform.localRotation = Quaternion.identity;
        }

        MeshFilter[] filters;
        for (int i = 0; i < prefixGroups.Length; i++)
        {
            var group = groups[i];

            filters = new MeshFilter[group.Count];
            for (int j = 0; j < filters.Length; j++)
            {
                filters[j] = group[j];
            }

           // toCollider is passed in the ignoreMaterials position, so for collider groups all
           // material slots after the first fall into the shared dummy-material group.
           CombineChildren.Combine(filters, children[i].transform, false, prefixGroups[i].toCollider);

           // The child has a renderer only when CombineChildren placed the mesh on the child
           // itself, which it does when exactly one material was found. With several materials the
           // meshes go to grandchildren, so the else branch runs and no MeshCollider is added.
           if (prefixGroups[i].toCollider && children[i].renderer != null)
            {
                children[i].renderer.enabled = false;
                MeshCollider meshCollider = (MeshCollider)children[i].AddComponent(typeof(MeshCollider));
                
                MeshFilter filter =(MeshFilter) children[i].GetComponent<MeshFilter>();
                meshCollider.sharedMesh = filter.sharedMesh;
            }
            else
            {
                DestroyImmediate(children[i].collider);
            }

            children[i].isStatic = true;
        }

        // The catch-all group keeps its materials and never becomes a collider; like the rule
        // groups, its child is marked static.
        var lastGroup = groups[prefixGroups.Length];
        
        filters = new MeshFilter[lastGroup.Count];
        for (int j = 0; j < filters.Length; j++)
        {
            filters[j] = lastGroup[j];
        }

        CombineChildren.Combine(filters, children[prefixGroups.Length].transform, false, false);
        children[prefixGroups.Length].isStatic = true;
    }

    /// <summary>
    /// Writes the rule count, then one record per rule. A null entry is written as a default rule,
    /// so the number of records always equals the count that Unity_Deserialize reads.
    /// </summary>
    public override void Unity_Serialize()
    {
            if (prefixGroups == null)
            {
                UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
            }
            else
            {
                UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(prefixGroups.Length);
                for (int i = 0; i < prefixGroups.Length; i++)
                {
                    PrefixCombineType current1;
                    if (prefixGroups[i] == null)
                    {
                        current1 = new PrefixCombineType();
                    }
                    else
                    {
                        current1 = prefixGroups[i];
                    }
                    current1.Unity_Serialize();
                }
            }
    }


    /// <summary>
    /// Builds a fresh rule for each record, so after loading the array contains no null entries.
    /// </summary>
    public override void Unity_Deserialize()
    {
            prefixGroups = new PrefixCombineType[UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()];
            for (int i2 = 0; i2 < prefixGroups.Length; i2++)
            {
                prefixGroups[i2] = new PrefixCombineType();
                prefixGroups[i2].Unity_Deserialize();
            }
    }

    /// <summary>
    /// Only PrefixCombineType entries can hold references, so the call is forwarded to each
    /// non-null entry.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (prefixGroups != null)
        {
            for (int i = 0; i < prefixGroups.Length; i++)
            {
                if (prefixGroups[i] != null)
                {
                    prefixGroups[i].Unity_RemapPPtrs();
                }
            }
        }
    }

    /// <summary>
    /// These wrappers resolve the instance GC handle, call the matching method, and return -1 as a
    /// placeholder result.
    /// </summary>
    public static unsafe long InvokeCombine(long instance, long* args)
    {
        ((CombineByPrefix)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Combine();
        return -1L;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((CombineByPrefix)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((CombineByPrefix)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((CombineByPrefix)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
