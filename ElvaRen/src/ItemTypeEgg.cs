/*
 * Describes an egg item whose reward comes from a nested ItemEffectEgg, together with a localized
 * match text and a string key tied to a hammer item type, and moves all of it to and from Unity's
 * serialized state. GenerateReward hands off to the RewardGiver that the effect holds. ItemTypeEgg
 * serializes the base item fields, then MatchText, then the whole eggEffect block through the
 * effect's own Unity_Serialize, then HammerKey, and deserialization follows the same order.
 * ItemEffectEgg serializes a single object reference, and remapping walks down from the item into
 * the effect so that reference is replaced too. Static Interop methods on both classes turn a GC
 * handle into the instance and forward the call.
 */
using System;
using JsonFx.Json;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using UnityEngine;

[Serializable]
public class ItemTypeEgg : ItemType, IUnitySerializable
{
	/// <summary>
	/// Created on demand during serialization, so after a round trip it is non-null even if it
	/// started null.
	/// </summary>
	public LocalizedString MatchText;

    /// <summary>
    /// Its serialized block sits between MatchText and HammerKey. Changing what ItemEffectEgg
    /// writes changes the layout this class's reader depends on.
    /// </summary>
    public ItemEffectEgg eggEffect;

    /// <summary>
    /// Stored as a plain string and written as the last value of the layout. The attribute names
    /// ItemTypeHammer as the related type.
    /// </summary>
    [ItemTypeKeyAttribute(typeof(ItemTypeHammer))]
    public string HammerKey;

    public ItemTypeEgg()
    {
    }

    /// <summary>
    /// Requires eggEffect and its reward to be non-null, otherwise a NullReferenceException is
    /// thrown. Returns whatever the RewardGiver generates on this call.
    /// </summary>
    public BaseReward GenerateReward()
    {
        return eggEffect.reward.GenerateReward();
    }
    /// <summary>
    /// After the base fields, MatchText and eggEffect are created if null and write their own
    /// blocks, so the reader finds both before HammerKey. HammerKey is passed to WriteString as it
    /// stands, null included.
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
            if(MatchText == null) MatchText = new ElvaRen.Framework.Localization.LocalizedString();
        MatchText.Unity_Serialize();
            // A new ItemEffectEgg has a null reward, so in that case the block is still written,
            // with a null object reference passed to the writer.
            if(eggEffect == null) eggEffect = new ItemEffectEgg();
        eggEffect.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(HammerKey);
    }

    /// <summary>
    /// Reads in the written order. MatchText and eggEffect are allocated first if missing, so their
    /// own Unity_Deserialize can consume their blocks before HammerKey is read.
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
            if(MatchText == null) MatchText = new ElvaRen.Framework.Localization.LocalizedString();
        MatchText.Unity_Deserialize();
            if(eggEffect == null) eggEffect = new ItemEffectEgg();
        eggEffect.Unity_Deserialize();
        HammerKey = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
    }

    /// <summary>
    /// Remaps the object references held directly, then delegates into MatchText and eggEffect.
    /// Without the eggEffect call, the RewardGiver inside would keep pointing at the old instance.
    /// HammerKey is a string and needs no remapping.
    /// </summary>
    public override void Unity_RemapPPtrs()
        {
        if (nameK != null) nameK.Unity_RemapPPtrs();
        if (shortDescriptionK != null) shortDescriptionK.Unity_RemapPPtrs();
        if (descriptionK != null) descriptionK.Unity_RemapPPtrs();
        if (pickupPrefab!=null) pickupPrefab = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((UnityEngine.Object) pickupPrefab) as UnityEngine.GameObject;
        if (icon!=null) icon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((UnityEngine.Object) icon) as AtlasIcon;
        if (MatchText != null) MatchText.Unity_RemapPPtrs();
        if (eggEffect != null) eggEffect.Unity_RemapPPtrs();
    }

    protected internal ItemTypeEgg(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Wraps the BaseReward from GenerateReward in a new handle; a null eggEffect or reward makes
    /// this throw.
    /// </summary>
    public static unsafe long GenerateRewardInterop(long instance, long* args)
    {
        ItemTypeEgg item = (ItemTypeEgg)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.GenerateReward());
    }

    public static unsafe long DeserializeInterop(long instance, long* args)
    {
        ((ItemTypeEgg)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long RemapPPtrsInterop(long instance, long* args)
    {
        ((ItemTypeEgg)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long SerializeInterop(long instance, long* args)
    {
        ((ItemTypeEgg)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}

/// <summary>
/// Holds the RewardGiver used by ItemTypeEgg.GenerateReward and serializes it as one Unity object
/// reference, which forms the nested block inside the egg item's data.
/// </summary>
[Serializable]
public class ItemEffectEgg : IUnitySerializable
{
    /// <summary>
    /// JsonIgnore keeps this reference out of JsonFx output, but it still goes through the Unity
    /// serialization methods below.
    /// </summary>
    [JsonIgnore]
    public RewardGiver reward;

    public ItemEffectEgg()
    {
    }

    /// <summary>
    /// Virtual, so a subclass can append fields as long as its Unity_Deserialize reads the same
    /// extra values in the same order.
    /// </summary>
    public virtual void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(reward);
    }

    public virtual void Unity_Deserialize()
    {
        // The as cast leaves reward null when the stored object is not a RewardGiver.
        reward = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as RewardGiver;
    }

    public virtual void Unity_RemapPPtrs()
    {
        if (reward!=null) reward = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((UnityEngine.Object) reward) as RewardGiver;
    }

    /// <summary>
    /// Ignores its argument and sets nothing, so reward stays null until it is deserialized or
    /// assigned.
    /// </summary>
    protected internal ItemEffectEgg(UIntPtr dummy)
    {
    }

    public static unsafe long DeserializeInterop(long instance, long* args)
    {
        ((ItemEffectEgg)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long RemapPPtrsInterop(long instance, long* args)
    {
        ((ItemEffectEgg)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long SerializeInterop(long instance, long* args)
    {
        ((ItemEffectEgg)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
