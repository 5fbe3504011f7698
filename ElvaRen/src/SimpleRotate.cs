/*
 * Spins its GameObject about the local z axis at speed degrees per second, keeps speed in the
 * serialized state, and exposes it and its lifecycle methods through static accessors and
 * handle-based invokers.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class SimpleRotate : MonoBehaviour, IUnitySerializable
{
	public float speed;

	public SimpleRotate()
	{
	}

	protected internal SimpleRotate(UIntPtr dummy) : base(dummy)
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Scaling by Time.deltaTime ties the rate to time, not frames: speed 90 at 60 frames per
		// second turns 1.5 degrees per frame, a quarter turn each second.
		transform.Rotate(0f, 0f, speed * Time.deltaTime);
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteSingle(speed);
	}

	public override void Unity_Deserialize()
	{
		speed = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
	}

	public static float GetSpeed(object instance)
	{
		return ((SimpleRotate)instance).speed;
	}

	public static void SetSpeed(object instance, float value)
	{
		((SimpleRotate)instance).speed = value;
	}

	public static unsafe long InvokeStart(long instance, long* args)
	{
		((SimpleRotate)GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1L;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		((SimpleRotate)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		((SimpleRotate)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		((SimpleRotate)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}

	/// <summary>
	/// Resolves the handle and runs one Update step; args is not read and -1 is returned.
	/// </summary>
	public static unsafe long InvokeUpdate(long instance, long* args)
	{
		((SimpleRotate)GCHandledObjects.GCHandleToObject(instance)).Update();
		return -1L;
	}
}
