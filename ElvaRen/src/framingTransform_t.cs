/*
 * A position, rotation, blend weight and grid offset for one framing result, with a field-by-field
 * copy helper.
 */
using UnityEngine;
using System;

public sealed class framingTransform_t {

	public Vector3 position = Vector3.zero;
	public Quaternion rotation = Quaternion.identity;
	public float blendWeight;
	public Vector3 gridOffset;
	public Vector3 up;

	public framingTransform_t() {}

	/// <summary>
	/// Copies position, rotation, blendWeight and gridOffset into destination and returns it. The
	/// up field is not copied, so destination keeps its own value.
	/// </summary>
	public static framingTransform_t Copy(framingTransform_t destination, framingTransform_t source)
	{
		destination.position = 			source.position;
		destination.rotation = 			source.rotation;
		destination.blendWeight = 		source.blendWeight;
		destination.gridOffset = 		source.gridOffset;
		return destination;
	}

	internal framingTransform_t(UIntPtr dummy) {}

	public static unsafe long InvokeCopy(long instance, long* args)
	{
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(Copy((framingTransform_t)WinRTBridge.GCHandledObjects.GCHandleToObject(args[0]), (framingTransform_t)WinRTBridge.GCHandledObjects.GCHandleToObject(args[1])));
	}
}
