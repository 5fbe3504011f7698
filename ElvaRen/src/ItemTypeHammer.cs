/*
 * Defines a buyable item type that stores an EggKey string tagged with ItemTypeEgg. It can be
 * bought only while IdentityHandler.Vault does not hold its own Key. Unity_Serialize,
 * Unity_Deserialize and Unity_RemapPPtrs handle the shared item fields followed by EggKey, and the
 * first two must keep the same order. The static Query and Invoke methods resolve an instance
 * handle through GCHandledObjects and call the matching member. They return either a result handle
 * or the fixed value -1.
 */
using System;
using UnityEngine;
using ElvaRen.Tentacles2Touch;

[System.Serializable]
[ElvaRen.Framework.Category("Items")]
public class ItemTypeHammer : ItemType, UnityEngine.IUnitySerializable
{
	/// <summary>
	/// Plain string written after all shared fields; the attribute names ItemTypeEgg. Being a
	/// string, it is left alone by Unity_RemapPPtrs.
	/// </summary>
	[ItemTypeKey(typeof(ItemTypeEgg))]
    public string EggKey;

    public ItemTypeHammer()
    {
    }
	
	/// <summary>
	/// Returns false once the vault reports Key as held, and true otherwise. For example, buying
	/// once and storing the key in the vault makes later calls return false.
	/// </summary>
	public override bool CanBuy()
	{
	    if (IdentityHandler.Vault.Has(Key) == true) return false;
	    return true;
	}
	
    /// <summary>
    /// Follows the same field order as the other item types but has no effect array, so EggKey
    /// comes right after the final Align. Unity_Deserialize must mirror this exactly.
    /// </summary>
    public override void Unity_Serialize()
    {
        // Missing localized strings are created before writing, so the stream always contains
        // three strings and the object is changed.
        if (nameK == null)
        {
            nameK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        nameK.Unity_Serialize();
        if (shortDescriptionK == null)
        {
            shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        shortDescriptionK.Unity_Serialize();
        if (descriptionK == null)
        {
            descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        descriptionK.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(rarity);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(EyeCount);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.Difficulty);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(NotAvailableOnWP);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(NotAvailableOnWin8);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(pickupPrefab);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(_itemKey);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)_category);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_price);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_quantity);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_priority);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(_discount);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_sentientID);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(_oneTimeBuy);
        // This Align pairs with the reader's Align before EggKey, keeping the string at the same
        // offset on both sides.
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(EggKey);
    }
    
    /// <summary>
    /// Reads in write order, creating missing localized strings first; EggKey is the last value
    /// read.
    /// </summary>
    public override void Unity_Deserialize()
    {
        if (nameK == null)
        {
            nameK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        nameK.Unity_Deserialize();
        if (shortDescriptionK == null)
        {
            shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        shortDescriptionK.Unity_Deserialize();
        if (descriptionK == null)
        {
            descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        descriptionK.Unity_Deserialize();
        rarity = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        EyeCount = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        this.Difficulty = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        NotAvailableOnWP = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        NotAvailableOnWin8 = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        pickupPrefab = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
        icon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
        _itemKey = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        _category = (ItemCategory)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _price = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _quantity = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _priority = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _discount = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        _sentientID = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _oneTimeBuy = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        // The as string cast yields the read string or null.
        EggKey = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
    }
    
    /// <summary>
    /// Remaps only object references: the three localized strings, the prefab and the icon. EggKey
    /// and the numeric fields are values and need no remapping.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (nameK != null)
        {
            nameK.Unity_RemapPPtrs();
        }
        if (shortDescriptionK != null)
        {
            shortDescriptionK.Unity_RemapPPtrs();
        }
        if (descriptionK != null)
        {
            descriptionK.Unity_RemapPPtrs();
        }
        if (pickupPrefab != null)
        {
            pickupPrefab = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(pickupPrefab) as GameObject;
        }
        if (icon != null)
        {
            icon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon;
        }
    }

    /// <summary>
    /// Chains to the base constructor with the same pointer argument and does nothing else.
    /// </summary>
    protected internal ItemTypeHammer(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Resolves the handle, calls CanBuy and returns the result as a handle.
    /// </summary>
    public static unsafe long QueryCanBuy(long instance, long* args)
    {
        ItemTypeHammer item = (ItemTypeHammer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.CanBuy());
    }

    /// <summary>
    /// Void entry points like this one and the two below return the fixed value -1 after the call.
    /// </summary>
    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ItemTypeHammer item = (ItemTypeHammer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ItemTypeHammer item = (ItemTypeHammer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ItemTypeHammer item = (ItemTypeHammer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.Unity_Serialize();
        return -1L;
    }
}
