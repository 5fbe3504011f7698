/*
 * Grants an item identified by typeID when its pickup is collected, and blocks duplicates of items
 * the player may own only once. OnStartFlyToLemmy runs first and either sends a PickedUpItemInfo
 * message or, for an owned single-copy item, sets disallowPickup on the sibling BasePickup and
 * sends AllreadyOwnInfo. OnPickup then adds one to the vault or puts the item into the sprint
 * session as a consumable. The serialize and deserialize methods share one field order with
 * alignment steps after each boolean.
 */
using System;
using static ElvaRen.Messages.Tentacles2Touch.InGameInfo;
using UnityEngine;

public class ItemPickup : MonoBehaviour
{
	/// <summary>
	/// True sends the item straight to the vault; false adds it to the current sprint session
	/// instead.
	/// </summary>
	public bool ToVaultImmediatly;
	public string typeID = "Egg_Rainbow";
	/// <summary>
	/// When true, an item already in the vault is blocked from pickup at fly start.
	/// </summary>
	public bool onlyAllowOne = true;

	private void OnStartFlyToLemmy()
	{
		if (this.onlyAllowOne)
		{
			if (IdentityHandler.Vault.Has(this.typeID))
			{
				// Needs a BasePickup on the same gameObject; the flag is set before the info
				// message goes out.
				base.GetComponent<BasePickup>().disallowPickup = true;
				ElvaRen.Framework.MessageSystem.Send<AllreadyOwnInfo>(new AllreadyOwnInfo(this.typeID), null);
			}
			else
			{
				// Both branches that allow pickup send the same message, so listeners can't tell a
				// single-copy item from a repeatable one.
				ElvaRen.Framework.MessageSystem.Send<PickedUpItemInfo>(new PickedUpItemInfo(this.typeID), null);
			}
		}
		else
		{
			ElvaRen.Framework.MessageSystem.Send<PickedUpItemInfo>(new PickedUpItemInfo(this.typeID), null);
		}
	}

	private void OnPickup()
	{
		if (this.ToVaultImmediatly)
		{
			// Adds exactly one of typeID to the vault.
			IdentityHandler.Vault.Give(this.typeID, 1);
		}
		else
		{
			SessionHandler.SprintSession.AddConsumable(this.typeID);
		}
	}
	
	#region Unity_Methods
	public override void Unity_Serialize()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(this.typeID);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.onlyAllowOne);
		// Each boolean is followed by Align, matching the reads in Unity_Deserialize; the order is
		// typeID, onlyAllowOne, ToVaultImmediatly.
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.ToVaultImmediatly);
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}

	public override void Unity_Deserialize()
	{
		this.typeID = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString();
		this.onlyAllowOne = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.ToVaultImmediatly = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}

	public override void Unity_RemapPPtrs()
	{
	}
	#endregion
	
	#region RSC_Constructors
	public ItemPickup() { }
	protected internal ItemPickup(UIntPtr dummy) : base(dummy) { }
	/// <summary>
	/// Untyped accessors for the two flags; the instance must be an ItemPickup or the cast throws.
	/// </summary>
	public static bool GetOnlyAllowOne(object instance)
	{
		return ((ItemPickup) instance).onlyAllowOne;
	}

	public static void SetOnlyAllowOne(object instance, bool value)
	{
		((ItemPickup) instance).onlyAllowOne = (bool) value;
	}

	public static bool GetToVaultImmediatly(object instance)
	{
		return ((ItemPickup) instance).ToVaultImmediatly;
	}

	public static void SetToVaultImmediatly(object instance, bool value)
	{
		((ItemPickup) instance).ToVaultImmediatly = (bool) value;
	}

	public static unsafe long InvokeOnPickup(long instance, long* args)
	{
		ItemPickup @this = (ItemPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		@this.OnPickup();
		return -1;
	}

	public static unsafe long InvokeOnStartFlyToLemmy(long instance, long* args)
	{
		ItemPickup @this = (ItemPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		@this.OnStartFlyToLemmy();
		return -1;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		ItemPickup @this = (ItemPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		@this.Unity_Deserialize();
		return -1;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		ItemPickup @this = (ItemPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		@this.Unity_RemapPPtrs();
		return -1;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		ItemPickup @this = (ItemPickup) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		@this.Unity_Serialize();
		return -1;
	}
	#endregion
}
