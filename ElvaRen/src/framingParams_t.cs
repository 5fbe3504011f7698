/*
 * One framing target: the transform to frame, its screen weight, its preferred grid cell, its
 * angle and its shot distance. Its serialize and deserialize methods move these fields through
 * Unity's state writer and reader in one fixed order, and the remap method swaps the transform
 * reference and passes the call on to the grid.
 */
using UnityEngine;
using System;
using UnityEngine.Serialization;

[System.Serializable]
public class framingParams_t : IUnitySerializable
{

	public Transform transform;
	/// <summary>
	/// Default weight of 100, the same value cameraParameters_t.Add assigns.
	/// </summary>
	public float screenWeight = 100.0f;

	public framingGrid3x3_t preferredScreenPosition = new framingGrid3x3_t();
	public framingAngle_t preferredAngle;
	public framingShot_t preferredDistance;

	public framingParams_t() {}

    /// <summary>
    /// The stream order is transform reference, weight, angle as Int32, the nested grid, then
    /// distance as Int32. Unity_Deserialize must read fields in exactly this order.
    /// </summary>
    public virtual void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(transform);UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(screenWeight);UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((Int32)preferredAngle);
        // A null grid is replaced with a default one so the stream always holds a grid record
        // between angle and distance.
        if (preferredScreenPosition == null)
        {
            preferredScreenPosition = new framingGrid3x3_t();
        }

        preferredScreenPosition.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((Int32)preferredDistance);
    }

    public virtual void Unity_Deserialize()
    {
        transform = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Transform;screenWeight = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();preferredAngle = (framingAngle_t)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        if (preferredScreenPosition == null)
        {
            preferredScreenPosition = new framingGrid3x3_t();
        }

        preferredScreenPosition.Unity_Deserialize();
        preferredDistance = (framingShot_t)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
    }

    public virtual void Unity_RemapPPtrs()
    {
        // Casting to object skips Unity's overloaded null check, so a reference to a destroyed
        // object is still remapped.
        if ((object)transform != null)
        {
            transform = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(transform) as UnityEngine.Transform;
        }

        if (preferredScreenPosition != null)
        {
            preferredScreenPosition.Unity_RemapPPtrs();
        }
    }

    protected internal framingParams_t(UIntPtr dummy) {}
    /// <summary>
    /// The wrappers resolve the instance from its GC handle, run the matching method and return -1.
    /// </summary>
    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((framingParams_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((framingParams_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((framingParams_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
