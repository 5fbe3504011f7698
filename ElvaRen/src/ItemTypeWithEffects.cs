/*
 * An abstract item type that carries an array of item effects, refuses purchase when the item is
 * already held in the vault or any effect is restricted, and appends up to two effect descriptions
 * to gear descriptions. It also does Unity serialization by hand. Unity_Serialize and
 * Unity_Deserialize must visit fields in the same order, with Align after each boolean.
 * Unity_RemapPPtrs swaps stored object references for their replacements. The static Invoke
 * methods turn a GC handle into the instance and call one member, then return the result as a
 * handle, or -1 for void calls.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

[Serializable]
public abstract class ItemTypeWithEffects : ItemType, IUnitySerializable
{
	/// <summary>
	/// Starts as an empty array rather than null, so CanBuy and Description can read Length without
	/// a null check. Deserialization always replaces it with a fresh array.
	/// </summary>
	[SerializeField]
	protected ItemEffect[] _itemEffects = new ItemEffect[0];

	/// <summary>
	/// Returns the backing array itself, so a caller that writes into it changes this item's
	/// effects.
	/// </summary>
	public ItemEffect[] ItemEffects
	{
		get
		{
			return this._itemEffects;
		}
	}

	public ItemTypeWithEffects()
	{
	}

	/// <summary>
	/// Returns false once the vault already has this item's Key, or when any non-null effect
	/// reports IsRestricted; null entries are skipped. With an empty effects array, the result
	/// depends only on the vault check.
	/// </summary>
	public override bool CanBuy()
	{
		if (IdentityHandler.Vault.Has(this.Key))
		{
			return false;
		}
		for (int i = 0; i < this._itemEffects.Length; i++)
		{
			if (this._itemEffects[i] != null && this._itemEffects[i].IsRestricted())
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Only gear items with at least one effect get extra lines. With one effect the result is the
	/// base text, a newline and that effect's text. With two or more, only the first two effect
	/// descriptions are appended, so a third effect's text never shows. Entries are not
	/// null-checked here.
	/// </summary>
	public override string Description
	{
		get
		{
			if (this.ItemEffects.Length <= 0 || !this.IsCategory(ItemCategoryMask.Gear))
			{
				return base.Description;
			}
			if (this.ItemEffects.Length == 1)
			{
				return string.Concat(base.Description, "\n", this.ItemEffects[0].Description);
			}
			return string.Concat(new string[] { base.Description, "\n", this.ItemEffects[0].Description, "\n", this.ItemEffects[1].Description });
		}
	}

	/// <summary>
	/// Each localized string is created if null before it writes itself, so the stream always holds
	/// all three. The order of writes here is the layout Unity_Deserialize reads back. Adding,
	/// removing or reordering a field in one method without the other shifts every later value.
	/// </summary>
	public override void Unity_Serialize()
	{
		if (this.nameK == null)
		{
			this.nameK = new LocalizedString();
		}
		this.nameK.Unity_Serialize();
		if (this.shortDescriptionK == null)
		{
			this.shortDescriptionK = new LocalizedString();
		}
		this.shortDescriptionK.Unity_Serialize();
		if (this.descriptionK == null)
		{
			this.descriptionK = new LocalizedString();
		}
		this.descriptionK.Unity_Serialize();
		SerializedStateWriter.Instance.WriteSingle(this.rarity);
		SerializedStateWriter.Instance.WriteInt32(this.EyeCount);
		SerializedStateWriter.Instance.WriteInt32(this.Difficulty);
		SerializedStateWriter.Instance.WriteBoolean(this.NotAvailableOnWP);
		// Align after each boolean moves the next value to the padded boundary the reader expects;
		// the reader calls Align at the same points.
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(this.NotAvailableOnWin8);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.pickupPrefab);
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.icon);
		SerializedStateWriter.Instance.WriteString(this._itemKey);
		SerializedStateWriter.Instance.WriteInt32((int)this._category);
		SerializedStateWriter.Instance.WriteInt32(this._price);
		SerializedStateWriter.Instance.WriteInt32(this._quantity);
		SerializedStateWriter.Instance.WriteInt32(this._priority);
		SerializedStateWriter.Instance.WriteSingle(this._discount);
		SerializedStateWriter.Instance.WriteInt32(this._sentientID);
		SerializedStateWriter.Instance.WriteBoolean(this._oneTimeBuy);
		SerializedStateWriter.Instance.Align();
		// A null array is written as count 0, so after a round trip it comes back as an empty
		// array rather than null.
		if (this._itemEffects == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(this._itemEffects.Length);
			for (int i = 0; i < this._itemEffects.Length; i++)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(this._itemEffects[i]);
			}
		}
	}

	public override void Unity_Deserialize()
	{
		if (this.nameK == null)
		{
			this.nameK = new LocalizedString();
		}
		this.nameK.Unity_Deserialize();
		if (this.shortDescriptionK == null)
		{
			this.shortDescriptionK = new LocalizedString();
		}
		this.shortDescriptionK.Unity_Deserialize();
		if (this.descriptionK == null)
		{
			this.descriptionK = new LocalizedString();
		}
		this.descriptionK.Unity_Deserialize();
		this.rarity = SerializedStateReader.Instance.ReadSingle();
		this.EyeCount = SerializedStateReader.Instance.ReadInt32();
		this.Difficulty = SerializedStateReader.Instance.ReadInt32();
		this.NotAvailableOnWP = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.NotAvailableOnWin8 = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.pickupPrefab = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
		this.icon = SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
		this._itemKey = SerializedStateReader.Instance.ReadString();
		this._category = (ItemCategory)SerializedStateReader.Instance.ReadInt32();
		this._price = SerializedStateReader.Instance.ReadInt32();
		this._quantity = SerializedStateReader.Instance.ReadInt32();
		this._priority = SerializedStateReader.Instance.ReadInt32();
		this._discount = SerializedStateReader.Instance.ReadSingle();
		this._sentientID = SerializedStateReader.Instance.ReadInt32();
		this._oneTimeBuy = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		// The count read here sizes the new array. Any element that is not an ItemEffect becomes
		// null through the as cast.
		this._itemEffects = new ItemEffect[SerializedStateReader.Instance.ReadInt32()];
		for (int i = 0; i < this._itemEffects.Length; i++)
		{
			this._itemEffects[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as ItemEffect;
		}
	}

	/// <summary>
	/// Null localized strings are skipped rather than created. pickupPrefab and icon are tested
	/// through an object cast, which compares the raw reference instead of using Unity's overloaded
	/// equality, so a destroyed but still referenced object is remapped too. Effect entries go to
	/// the remapper even when null.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
		if (this.nameK != null)
		{
			this.nameK.Unity_RemapPPtrs();
		}
		if (this.shortDescriptionK != null)
		{
			this.shortDescriptionK.Unity_RemapPPtrs();
		}
		if (this.descriptionK != null)
		{
			this.descriptionK.Unity_RemapPPtrs();
		}
		if ((object)this.pickupPrefab != null)
		{
			this.pickupPrefab = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.pickupPrefab) as GameObject;
		}
		if ((object)this.icon != null)
		{
			this.icon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.icon) as AtlasIcon;
		}
		if (this._itemEffects != null)
		{
			for (int i = 0; i < this._itemEffects.Length; i++)
			{
				this._itemEffects[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this._itemEffects[i]) as ItemEffect;
			}
		}
	}

	protected internal ItemTypeWithEffects(UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>
	/// Gets the instance from its handle, calls CanBuy and returns the boolean wrapped as a handle;
	/// args is not read.
	/// </summary>
	public static unsafe long InvokeCanBuy(long instance, long* args)
	{
		ItemTypeWithEffects item = (ItemTypeWithEffects)GCHandledObjects.GCHandleToObject(instance);
		return GCHandledObjects.ObjectToGCHandle(item.CanBuy());
	}

	public static unsafe long InvokeGetDescription(long instance, long* args)
	{
		ItemTypeWithEffects item = (ItemTypeWithEffects)GCHandledObjects.GCHandleToObject(instance);
		return GCHandledObjects.ObjectToGCHandle(item.Description);
	}

	public static unsafe long InvokeGetItemEffects(long instance, long* args)
	{
		ItemTypeWithEffects item = (ItemTypeWithEffects)GCHandledObjects.GCHandleToObject(instance);
		return GCHandledObjects.ObjectToGCHandle(item.ItemEffects);
	}

	/// <summary>
	/// Void members return -1, since there is no value to hand back.
	/// </summary>
	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		((ItemTypeWithEffects)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		((ItemTypeWithEffects)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		((ItemTypeWithEffects)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}
}
