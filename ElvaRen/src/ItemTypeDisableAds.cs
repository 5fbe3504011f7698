/*
 * Describes an item sold as an in-app purchase that carries a purchase confirmation message and a
 * day count, and moves its fields to and from Unity's serialized state. The serialized layout is
 * the shared base item fields, then _purchasedMessage, then Days, and Unity_Deserialize reads them
 * back in that exact order. InAppData is held only in memory: the serialization methods never
 * write or read it, so it must be assigned at runtime through the property or SetInAppDataInterop.
 * The static Interop methods convert a GC handle to the instance and forward to a getter, setter
 * or serialization method.
 */
using System;
using ElvaRen.Framework.Localization;
using ElvaRen.Messages;
using ElvaRen.Tentacles2Touch;
using UnityEngine;

[Serializable]
public class ItemTypeDisableAds : ItemType, IOffer, IInAppPurchasable, IUnitySerializable
{
    /// <summary>
    /// Exposed read-only through PurchasedMessage. It can be null until Unity_Serialize or
    /// Unity_Deserialize creates an empty LocalizedString for it.
    /// </summary>
    [SerializeField]
    protected LocalizedString _purchasedMessage;

    public ItemTypeDisableAds()
    {
    }

    /// <summary>
    /// Not part of the serialized data, so after Unity_Deserialize it keeps whatever value the
    /// object already had, which is null on a new instance.
    /// </summary>
    public ProductData InAppData { get; set; }

    public LocalizedString PurchasedMessage
    {
        get { return _purchasedMessage; }
    }

    /// <summary>
    /// Written as the last Int32 of the layout, after the purchased message block.
    /// </summary>
    public int Days;
    /// <summary>
    /// Writes the base fields, then _purchasedMessage, then Days. Each nested LocalizedString,
    /// _purchasedMessage included, is created when null so that its block is present and the reader
    /// finds Days at the expected position.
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
            // Align after the Boolean puts the following localized string block on the padded
            // boundary the reader expects.
            UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
            if(_purchasedMessage == null) _purchasedMessage = new ElvaRen.Framework.Localization.LocalizedString();
        _purchasedMessage.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(Days);
    }

    /// <summary>
    /// Reads exactly what Unity_Serialize wrote, in the same order. Inserting a field in one method
    /// but not the other misaligns every value after it, starting with Days.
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
            // Creating the message before reading lets it fill itself from the stream. Without it,
            // the message block would stay unread and Days would be read from the wrong place.
            if(_purchasedMessage == null) _purchasedMessage = new ElvaRen.Framework.Localization.LocalizedString();
        _purchasedMessage.Unity_Deserialize();
        Days = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
    }

    /// <summary>
    /// Remaps the two object references through PPtrRemapper and asks each non-null localized
    /// string, _purchasedMessage included, to remap its own references. Days and InAppData hold no
    /// serialized object references and are left alone.
    /// </summary>
    public override void Unity_RemapPPtrs()
        {
        if (nameK != null) nameK.Unity_RemapPPtrs();
        if (shortDescriptionK != null) shortDescriptionK.Unity_RemapPPtrs();
        if (descriptionK != null) descriptionK.Unity_RemapPPtrs();
        if (pickupPrefab!=null) pickupPrefab = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((UnityEngine.Object) pickupPrefab) as UnityEngine.GameObject;
        if (icon!=null) icon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((UnityEngine.Object) icon) as AtlasIcon;
        if (_purchasedMessage != null) _purchasedMessage.Unity_RemapPPtrs();
    }

    protected internal ItemTypeDisableAds(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Recovers the item from its handle and returns the current InAppData wrapped as a new handle.
    /// </summary>
    public static unsafe long GetInAppDataInterop(long instance, long* args)
    {
        ItemTypeDisableAds item = (ItemTypeDisableAds)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.InAppData);
    }

    public static unsafe long GetPurchasedMessageInterop(long instance, long* args)
    {
        ItemTypeDisableAds item = (ItemTypeDisableAds)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.PurchasedMessage);
    }

    /// <summary>
    /// Treats the first element of args as a GC handle to a ProductData and stores it in InAppData;
    /// the cast throws InvalidCastException if the handle refers to another type. Returns -1L
    /// because a setter produces no value.
    /// </summary>
    public static unsafe long SetInAppDataInterop(long instance, long* args)
    {
        ItemTypeDisableAds item = (ItemTypeDisableAds)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.InAppData = (ProductData)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
        return -1L;
    }

    public static unsafe long DeserializeInterop(long instance, long* args)
    {
        ((ItemTypeDisableAds)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long RemapPPtrsInterop(long instance, long* args)
    {
        ((ItemTypeDisableAds)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long SerializeInterop(long instance, long* args)
    {
        ((ItemTypeDisableAds)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
