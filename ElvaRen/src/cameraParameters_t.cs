/*
 * Holds the framing targets for one camera setup: a serialized array of fixed targets plus a
 * runtime list that callers grow and shrink with Add and Remove. Length counts both groups
 * together. Only the fixed array passes through Unity_Serialize, Unity_Deserialize and
 * Unity_RemapPPtrs, each of which delegates per element to framingParams_t. The static Invoke*
 * methods unwrap GC handles and forward to the instance methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using UnityEngine.Serialization;

[System.Serializable]
public sealed class cameraParameters_t : IUnitySerializable
{
	/// <summary>
	/// Fixed targets. This is the only collection that is written, read and remapped by the
	/// serialization methods below.
	/// </summary>
	public framingParams_t[] constantFramingTargets = new framingParams_t[0];
	/// <summary>
	/// Runtime-only targets. The serialization methods never touch this list, so its contents are
	/// lost on a serialize/deserialize round trip.
	/// </summary>
	List<framingParams_t> dynamicFramingTargets = new List<framingParams_t>(0);

	public cameraParameters_t() {}
	
	/// <summary>
	/// Each added transform gets default framing: any angle, medium close-up distance, weight 100
	/// and a fresh grid with no cell flags set.
	/// </summary>
	public void Add(Transform transform){
		framingParams_t n =  new framingParams_t();
		n.transform = transform;
		n.preferredAngle = framingAngle_t.ALL;
		n.preferredDistance = framingShot_t.MEDIUM_CLOSE_UP;
		n.screenWeight = 100.0f;

		n.preferredScreenPosition = new framingGrid3x3_t();

		dynamicFramingTargets.Add(n);
	}
	
	/// <summary>
	/// Removes only the first entry whose transform matches by reference equality. The method
	/// returns right after the removal, so changing the list inside the loop causes no problem; if
	/// nothing matches it only logs a warning.
	/// </summary>
	public void Remove(Transform transform){
		
		for(var i = 0; i < dynamicFramingTargets.Count; i++){
			var f = dynamicFramingTargets[i];
			
			if(f.transform == transform){			
				dynamicFramingTargets.Remove(f);
				return;
			}
		}
		
		Debug.LogWarning("transform: " + transform.name + " is not listed in dynamicFramingTargets");
	}

	/// <summary>
	/// Sums both groups. For example, 2 fixed targets plus 3 added ones gives 5.
	/// </summary>
	public int Length{
		get{
			return constantFramingTargets.Length+dynamicFramingTargets.Count;
		}
	}

	/// <summary>
	/// The stream layout is an Int32 count followed by that many framingParams_t records. A null
	/// array is written as count 0.
	/// </summary>
	public void Unity_Serialize()
    {
        if (constantFramingTargets == null)
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(constantFramingTargets.Length);
            for (int i1 = 0; i1 < constantFramingTargets.Length; i1++)
            {
                framingParams_t cfi_t;
                // A null slot is written as a default record so the count written above still
                // matches the number of records that follow.
                if (constantFramingTargets[i1] == null)
                {
                    cfi_t = new framingParams_t();
                }
                else
                {
                    cfi_t = constantFramingTargets[i1];
                }

                cfi_t.Unity_Serialize();
            }
        }
    }

    public void Unity_Deserialize()
    {
        // Rebuilds the array from the stored count and replaces every element with a newly read
        // record, so any previous contents are discarded.
        constantFramingTargets = new framingParams_t[UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()];
        for (int i1 = 0; i1 < constantFramingTargets.Length; i1++)
        {
            constantFramingTargets[i1] = new framingParams_t();
            constantFramingTargets[i1].Unity_Deserialize();
        }
    }

    /// <summary>
    /// Null slots are skipped here. Serialization writes them as defaults, but they are not
    /// replaced in memory.
    /// </summary>
    public void Unity_RemapPPtrs()
    {
        if (constantFramingTargets != null)
        {
            for (int i1 = 0; i1 < constantFramingTargets.Length; i1++)
            {
                if (constantFramingTargets[i1] != null)
                {
                    constantFramingTargets[i1].Unity_RemapPPtrs();
                }
            }
        }
    }

    internal cameraParameters_t(UIntPtr dummy) {}
    /// <summary>
    /// The Invoke* wrappers resolve the instance and each argument from GC handles. Void calls
    /// return -1, and calls with a result return a new handle to that result.
    /// </summary>
    public static unsafe long InvokeAdd(long instance, long* args)
    {
        ((cameraParameters_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Add((UnityEngine.Transform)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1;
    }

    public static unsafe long InvokeLength(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((cameraParameters_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Length);
    }

    public static unsafe long InvokeRemove(long instance, long* args)
    {
        ((cameraParameters_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Remove((UnityEngine.Transform)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((cameraParameters_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((cameraParameters_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((cameraParameters_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
