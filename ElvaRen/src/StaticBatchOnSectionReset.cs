/*
 * Declares a MonoBehaviour whose OnSectionReset and OnDestroy handlers have empty bodies. It has
 * no serialized fields, so its Unity_* hooks write, read and remap nothing. The static Invoke*
 * methods resolve the instance from a GC handle, call the matching method and return -1.
 */
using UnityEngine;

public class StaticBatchOnSectionReset : MonoBehaviour, IUnitySerializable
{
    public StaticBatchOnSectionReset() { }

	/// <summary>
	/// Reached through InvokeOnSectionReset; the body performs no work.
	/// </summary>
	private void OnSectionReset ()
	{
	}

	private void OnDestroy ()
	{
	}

    public override void Unity_Serialize()
    {
    }

    public override void Unity_Deserialize()
    {
    }

    public override void Unity_RemapPPtrs()
    {
    }

    /// <summary>
    /// Constructor that takes a native pointer and forwards it to the base class, used for
    /// instances created across the bridge.
    /// </summary>
    protected internal StaticBatchOnSectionReset(System.UIntPtr dummy) : base(dummy) { }

    public static unsafe long InvokeOnDestroy(long instance, long* args)
    {
        ((StaticBatchOnSectionReset)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
        return -1;
    }

    public static unsafe long InvokeOnSectionReset(long instance, long* args)
    {
        ((StaticBatchOnSectionReset)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnSectionReset();
        return -1;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((StaticBatchOnSectionReset)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((StaticBatchOnSectionReset)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((StaticBatchOnSectionReset)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }

}
