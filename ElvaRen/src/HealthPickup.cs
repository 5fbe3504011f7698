/*
 * Heals Lemmy by a set amount when OnPickup runs, and serializes only that float; the static
 * members are bridge accessors and entry points that resolve a GC handle or cast the instance
 * object.
 */
using System;
using UnityEngine;

public class HealthPickup : MonoBehaviour
{
	/// <summary>
	/// Passed unchanged to Lemmy's healthLogic.Heal; the default heals 1.
	/// </summary>
	public float HealingAmount = 1f;
	
	private void OnPickup()
	{
		// Lemmy.Instance must exist when this runs, since it is used without a check.
		Lemmy.Instance.healthLogic.Heal(this.HealingAmount);
	}

	#region Unity_Methods
	public override void Unity_Serialize()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.HealingAmount);
	}

	public override void Unity_Deserialize()
	{
		this.HealingAmount = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
	}
	#endregion
	
	#region RSC_Constructors
	public HealthPickup() { }
	protected internal HealthPickup(UIntPtr dummy) : base(dummy) { }
	/// <summary>
	/// Reads and writes HealingAmount through an untyped instance, which must be a HealthPickup or
	/// the cast throws.
	/// </summary>
	public static float GetHealingAmount(object instance)
	{
		return ((HealthPickup) instance).HealingAmount;
	}

	public static void SetHealingAmount(object instance, float value)
	{
		((HealthPickup) instance).HealingAmount = (float) value;
	}

	public static unsafe long InvokeOnPickup(long instance, long* args)
	{
		HealthPickup @this = (HealthPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		@this.OnPickup();
		return -1;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		HealthPickup @this = (HealthPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		@this.Unity_Deserialize();
		return -1;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		HealthPickup @this = (HealthPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		@this.Unity_RemapPPtrs();
		return -1;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		HealthPickup @this = (HealthPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		@this.Unity_Serialize();
		return -1;
	}
	#endregion
}
