/*
 * A MonoBehaviour in which Start, Update and the three serialization hooks all have empty bodies,
 * so it currently has no effect at runtime. Each static Dispatch method turns a GC handle back
 * into the TrackMouseMovement instance and calls one of those hooks. It then returns -1, since
 * none of the hooks returns a value.
 */
using System;
using UnityEngine;

/// <summary>
/// Implements IUnitySerializable through the three Unity_ overrides below.
/// </summary>
public class TrackMouseMovement : MonoBehaviour, IUnitySerializable
{
	public TrackMouseMovement()
	{
	}

	// METHOD: private void Start()
	private void Start()
	{
	}

	// METHOD: private void Update()
	private void Update()
	{
	}
	
	/// <summary>
	/// No fields are written, so serializing this component stores no state of its own.
	/// </summary>
	public override void Unity_Serialize()
	{
	}
	
	/// <summary>
	/// Reads nothing back; it pairs with Unity_Serialize, which writes nothing.
	/// </summary>
	public override void Unity_Deserialize()
	{
	}
	
	/// <summary>
	/// Has no object references to remap.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
	}
	
	// TrackMouseMovement(UIntPtr dummy)
	protected internal TrackMouseMovement(UIntPtr dummy) : base(dummy)
	{
	}
	
	// Static functions
	public static unsafe long DispatchStart(long instance, long* args)
	{
		((TrackMouseMovement)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance))
			.Start();
		return -1L;
	}
	
	/// <summary>
	/// Each dispatcher casts the handle target to this type and calls a single hook.
	/// </summary>
	public static unsafe long DispatchDeserialize(long instance, long* args)
	{
		((TrackMouseMovement)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance))
			.Unity_Deserialize();
		return -1L;
	}

	public static unsafe long DispatchRemapPPtrs(long instance, long* args)
	{
		((TrackMouseMovement)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance))
			.Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long DispatchSerialize(long instance, long* args)
	{
		((TrackMouseMovement)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance))
			.Unity_Serialize();
		return -1L;
	}

	/// <summary>
	/// Calls the empty Update, so each call does no work.
	/// </summary>
	public static unsafe long DispatchUpdate(long instance, long* args)
	{
		((TrackMouseMovement)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance))
			.Update();
		return -1L;
	}
}
