/*
 * Describes a shop item tied to one LemmyPower value, decides whether it can be bought, and moves
 * its fields to and from Unity's serialized state. CanBuy maps the power to one resource on the
 * ItemLibrary singleton and asks whether that resource is unlocked. Unity_Serialize and
 * Unity_Deserialize walk the same field list in the same order through the shared writer and
 * reader singletons. Unity_RemapPPtrs then swaps object references for their replacements. The
 * static Interop methods take a GC handle, recover the instance and call one of these members.
 */
using System;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using UnityEngine;

[Category("Items")]
public class ItemTypeAmmoPack : ItemType, IUnitySerializable
{
    /// <summary>
    /// Selects which unlock check CanBuy uses. It is stored as the last Int32 of the serialized
    /// data, so a value outside the three handled cases survives a round trip and then makes CanBuy
    /// throw.
    /// </summary>
    public LemmyPower PowerType;

    public ItemTypeAmmoPack()
    {
    }

    /// <summary>
    /// Returns true only when the resource matching PowerType is unlocked; for example, PowerShield
    /// consults shieldResource. Each case reads ItemLibrary.Instance, so the library must exist
    /// before this is called.
    /// </summary>
    public override bool CanBuy()
    {
        switch (PowerType)
        {
            case LemmyPower.PowerBomb:
                return ItemLibrary.Instance.bombResource.IsUnlocked();
            case LemmyPower.PowerShield:
                return ItemLibrary.Instance.shieldResource.IsUnlocked();
            case LemmyPower.AutoClaw:
                return ItemLibrary.Instance.bezerkResource.IsUnlocked();
            // Any other PowerType value, including one cast from an unexpected serialized Int32,
            // raises ArgumentOutOfRangeException instead of returning false.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Writes the base item fields first and PowerType last. Unity_Deserialize reads them back by
    /// position, so adding, removing or reordering a write here without the same change there
    /// shifts every later value. The three localized strings are created when null, so each one
    /// writes its own block and the layout stays fixed.
    /// </summary>
    public override void Unity_Serialize()
        {
            if (nameK == null) nameK = new ElvaRen.Framework.Localization.LocalizedString();
        nameK.Unity_Serialize();
            if (shortDescriptionK == null) shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        shortDescriptionK.Unity_Serialize();
            if (descriptionK == null) descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        descriptionK.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(rarity);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(EyeCount);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(Difficulty);
        // Each Boolean is followed by Align, which pads the stream before the next value. The
        // reader calls Align at the same points, and dropping it on one side would misread
        // everything after it.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(NotAvailableOnWP);
            UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(NotAvailableOnWin8);
            UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(pickupPrefab);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(_itemKey);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((System.Int32)_category);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_price);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_quantity);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_priority);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(_discount);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_sentientID);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(_oneTimeBuy);
            UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((System.Int32)PowerType);
    }

    /// <summary>
    /// Mirrors Unity_Serialize step for step, reading values in the written order and casting the
    /// Int32 entries back to ItemCategory and LemmyPower without range checks.
    /// </summary>
    public override void Unity_Deserialize()
        {
            if (nameK == null) nameK = new ElvaRen.Framework.Localization.LocalizedString();
        nameK.Unity_Deserialize();
            if (shortDescriptionK == null) shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        shortDescriptionK.Unity_Deserialize();
            if (descriptionK == null) descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        descriptionK.Unity_Deserialize();
        rarity = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        EyeCount = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        Difficulty = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        NotAvailableOnWP = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
            UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        NotAvailableOnWin8 = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
            UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        // The as casts yield null rather than throwing when the stored object is not a GameObject
        // or AtlasIcon.
        pickupPrefab = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.GameObject;
        icon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
        _itemKey = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
        _category = (ItemCategory)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _price = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _quantity = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _priority = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _discount = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        _sentientID = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        _oneTimeBuy = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
            UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        PowerType = (LemmyPower)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
    }

    /// <summary>
    /// Replaces pickupPrefab and icon with the instances PPtrRemapper supplies and lets each
    /// localized string remap its own references. Null fields are skipped, so, unlike
    /// serialization, nothing is created here.
    /// </summary>
    public override void Unity_RemapPPtrs()
        {
        if (nameK != null) nameK.Unity_RemapPPtrs();
        if (shortDescriptionK != null) shortDescriptionK.Unity_RemapPPtrs();
        if (descriptionK != null) descriptionK.Unity_RemapPPtrs();
        if (pickupPrefab!=null) pickupPrefab = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((UnityEngine.Object) pickupPrefab) as UnityEngine.GameObject;
        if (icon!=null) icon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((UnityEngine.Object) icon) as AtlasIcon;
    }

    protected internal ItemTypeAmmoPack(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Recovers the item from its GC handle, calls CanBuy and returns the Boolean result wrapped as
    /// a new handle. An exception from CanBuy propagates to the caller.
    /// </summary>
    public static unsafe long CanBuyInterop(long instance, long* args)
    {
        ItemTypeAmmoPack item = (ItemTypeAmmoPack)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.CanBuy());
    }

    public static unsafe long DeserializeInterop(long instance, long* args)
    {
        ((ItemTypeAmmoPack)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        // Returns -1L rather than a handle because Unity_Deserialize yields no value; the other
        // void wrappers do the same.
        return -1L;
    }

    public static unsafe long RemapPPtrsInterop(long instance, long* args)
    {
        ((ItemTypeAmmoPack)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long SerializeInterop(long instance, long* args)
    {
        ((ItemTypeAmmoPack)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
