/*
 * Pairs a countdown delay with a Fabric event and serializes both by hand, writing countDown and
 * then handing off to the event; deserialization reads them back in the same order.
 */
using System;
using UnityEngine;
using ElvaRen.Framework;


[Serializable]
public struct EventTriggerPlayback : IUnitySerializable
{
	public float countDown;
	public Fabric.Event fabricEvent;
	
	public EventTriggerPlayback(float _delay, Fabric.Event _fabricEvent)
	{
		countDown = _delay;
		fabricEvent = _fabricEvent;
	}
	
	/// <summary>
	/// Ignores its argument; chaining to this() leaves countDown at 0 and fabricEvent null.
	/// </summary>
	public EventTriggerPlayback(IUnitySerializable self) : this()
	{
		
	}

	#region IUnitySerializable implementation
	
	public void Unity_Serialize ()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(countDown);
		
		// A null event is replaced before writing so the event's data is always present for the
		// matching read.
		if(fabricEvent == null)
			fabricEvent = new Fabric.Event();
		
		fabricEvent.Unity_Serialize();
	}
	
	public void Unity_Deserialize ()
	{
		countDown = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		
		if(fabricEvent == null)
			fabricEvent = new Fabric.Event();
		
		fabricEvent.Unity_Deserialize();
	}
	
	public void Unity_RemapPPtrs ()
	{
		if(fabricEvent != null)
		{
			fabricEvent.Unity_RemapPPtrs();
		}
	}

	#endregion
}
