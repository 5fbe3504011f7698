/*
 * Builds a DamageData for whatever this object touches and passes it to the inherited Damage
 * method. Collisions use the averaged contact normal, flipped, while trigger entries use the
 * vector from this object to the other collider. Both paths copy the same tunables into the data:
 * damage amount, push strength, the ignore-normal flag, and a local-space extra push turned into
 * world space. Static getters and setters expose those tunables on a plain object reference. The
 * serialize methods and Call* entry points give access through a handle.
 */
using ElvaRen.Framework;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;
public class LemmyDamager : BaseDamager, IUnitySerializable
{
    public override void Unity_Deserialize()
    {
        // The read order is extraPushLocal, Align, the boolean, Align, then damageAmount and push.
        // It must match Unity_Serialize step for step.
        this.extraPushLocal.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        this.ignoreNormalPush = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        this.damageAmount = SerializedStateReader.Instance.ReadSingle();
        this.push = SerializedStateReader.Instance.ReadSingle();
    }

    public override void Unity_RemapPPtrs()
    {
    }

    public override void Unity_Serialize()
    {
        this.extraPushLocal.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(this.ignoreNormalPush);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteSingle(this.damageAmount);
        SerializedStateWriter.Instance.WriteSingle(this.push);
    }

    /// <summary>
    /// Defaults: one unit of damage and a push strength of 1000, which the receiver multiplies with
    /// the hit normal.
    /// </summary>
    public float damageAmount = 1f;
	public float push = 1000f;
	public Vector3 extraPushLocal;
	public bool ignoreNormalPush;

	public LemmyDamager()
	{
	}

	protected virtual void OnCollisionEnter(Collision collision)
	{
		DamageData damageData = new DamageData();
		BaseDamager.AverageContact<DamageData>(collision.contacts, ref damageData);
		// The averaged contact normal is reversed before it is sent, so the receiver pushes along
		// the flipped direction.
		damageData.Normal = -damageData.Normal;
		damageData.ignoreNormalPush = this.ignoreNormalPush;
		// The local extra push is rotated into world space. Example: a local (0,0,5) on an object
		// turned 90 degrees about Y becomes (5,0,0).
		damageData.extraPush = base.transform.TransformDirection(this.extraPushLocal);
		damageData.damage = this.damageAmount;
		damageData.push = this.push;
		this.Damage<DamageData>(collision.gameObject, damageData);
	}

	protected virtual void OnTriggerEnter(Collider collider)
	{
		DamageData damageData = new DamageData();
		// This vector is not normalised, so the receiver's push scales with distance. Colliders 2
		// units apart with push 1000 give a force of 2000.
		damageData.Normal = collider.transform.position - base.transform.position;
		damageData.ignoreNormalPush = this.ignoreNormalPush;
		damageData.extraPush = base.transform.TransformDirection(this.extraPushLocal);
		damageData.damage = this.damageAmount;
		damageData.push = this.push;
		this.Damage<DamageData>(collider.gameObject, damageData);
	}

	protected internal LemmyDamager(UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>
	/// Index 0, 1 and 2 map to x, y and z. Any other index throws ArgumentOutOfRangeException.
	/// </summary>
	public static float GetExtraPushLocalComponent(object instance, int index)
	{
		LemmyDamager damager = (LemmyDamager)instance;
		switch (index)
		{
			case 0:
				return damager.extraPushLocal.x;
			case 1:
				return damager.extraPushLocal.y;
			case 2:
				return damager.extraPushLocal.z;
			default:
				throw new ArgumentOutOfRangeException("index");
		}
	}

	public static void SetExtraPushLocalComponent(object instance, float value, int index)
	{
		LemmyDamager damager = (LemmyDamager)instance;
		switch (index)
		{
			case 0:
				// extraPushLocal is a field, so writing a component here changes the stored vector
				// in place and not a copy.
				damager.extraPushLocal.x = value;
				return;
			case 1:
				damager.extraPushLocal.y = value;
				return;
			case 2:
				damager.extraPushLocal.z = value;
				return;
			default:
				throw new ArgumentOutOfRangeException("index");
		}
	}

	public static bool GetIgnoreNormalPush(object instance)
	{
		return ((LemmyDamager)instance).ignoreNormalPush;
	}

	public static void SetIgnoreNormalPush(object instance, bool value)
	{
		((LemmyDamager)instance).ignoreNormalPush = value;
	}

	public static float GetDamageAmount(object instance)
	{
		return ((LemmyDamager)instance).damageAmount;
	}

	public static void SetDamageAmount(object instance, float value)
	{
		((LemmyDamager)instance).damageAmount = value;
	}

	public static float GetPush(object instance)
	{
		return ((LemmyDamager)instance).push;
	}

	public static void SetPush(object instance, float value)
	{
		((LemmyDamager)instance).push = value;
	}

	private static LemmyDamager FromHandle(long instance)
	{
		return (LemmyDamager)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
	}

	public static unsafe long CallOnCollisionEnter(long instance, long* args)
	{
		// The first argument slot is a handle to the Collision. It is resolved before the call.
		Collision collision = (Collision)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
		FromHandle(instance).OnCollisionEnter(collision);
		return -1L;
	}

	public static unsafe long CallOnTriggerEnter(long instance, long* args)
	{
		// The first argument slot is a handle to the Collider that was entered.
		Collider collider = (Collider)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
		FromHandle(instance).OnTriggerEnter(collider);
		return -1L;
	}

	public static unsafe long CallUnityDeserialize(long instance, long* args)
	{
		FromHandle(instance).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long CallUnityRemapPPtrs(long instance, long* args)
	{
		FromHandle(instance).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long CallUnitySerialize(long instance, long* args)
	{
		FromHandle(instance).Unity_Serialize();
		return -1L;
	}
}
