/// <summary>
/// ItemTypeGold.
/// </summary>
using UnityEngine;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Framework.Localization;

/// <summary>
/// Purchasable item type that adds a purchase message, a product identifier and an upsell type to
/// the effect-carrying item fields. It also has the runtime-only InAppData.
/// </summary>
[System.Serializable]
public class ItemTypeGold : ItemTypeWithEffects , IOffer, IInAppPurchasable, UnityEngine.IUnitySerializable
{
    /// <summary>
    /// Localized message exposed through PurchasedMessage. It is serialized after the item effects
    /// as a nested LocalizedString with its own Unity_ methods.
    /// </summary>
    [SerializeField]
    protected LocalizedString _purchasedMessage;
    /// <summary>
    /// Product identifier exposed through IOSProducID; it is null unless set in the inspector or
    /// read from the stream.
    /// </summary>
    [SerializeField]
    protected string iosProductID = null;
    /// <summary>
    /// Stored in the stream as its integer value, so the order of UpsellType members matters for
    /// existing data.
    /// </summary>
    [SerializeField]
    protected UpsellType upsellType;

    public ItemTypeGold()
    {
    }

    /// <summary>
    /// Unity_Serialize never writes this property and Unity_Deserialize never reads it. It is null
    /// until something sets it, for example SetInAppDataFromHandle, and it keeps that value across
    /// deserialization.
    /// </summary>
    public ElvaRen.Messages.ProductData InAppData { get; set; }

    public LocalizedString PurchasedMessage
    {
        get { return _purchasedMessage; }
    }

    public string IOSProducID
    {
        get { return iosProductID; }
    }

    public UpsellType UpsellType
    {
        get { return upsellType; }
    }

    /// <summary>
    /// Writes the shared item fields in the same order as ItemTypeGear and ItemTypeHammer, then the
    /// effect array as a count plus elements. It then writes this type's three fields: purchase
    /// message, product identifier and upsell type. Unity_Deserialize must read the same sequence,
    /// because a mismatch shifts every later value.
    /// </summary>
    public override void Unity_Serialize()
    {
        // Missing localized strings are created before writing, so each always has data in the
        // stream. Serializing therefore changes the object.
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
        // Each boolean is followed by Align, matching the reader's Align calls at the same points.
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
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        // A null array becomes count 0 and reads back as an empty array. Two effects write the
        // count 2 and then two objects.
        if (_itemEffects == null)
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_itemEffects.Length);
            for (int i = 0; i < _itemEffects.Length; i++)
            {
                UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(_itemEffects[i]);
            }
        }
        // The purchase message gets the same null replacement and writes itself through its own
        // Unity_Serialize, not through the writer directly.
        if (_purchasedMessage == null)
        {
            _purchasedMessage = new ElvaRen.Framework.Localization.LocalizedString();
        }
        _purchasedMessage.Unity_Serialize();
        // These last two writes store the identifier string and the upsell enum cast to int.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(iosProductID);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)upsellType);
    }
    
    /// <summary>
    /// Reads back in the Unity_Serialize order and leaves InAppData untouched.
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
        // The effect array is reallocated from the stored count each time, so an earlier array is
        // discarded.
        _itemEffects = new ItemEffect[UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()];
        for (int i = 0; i < _itemEffects.Length; i++)
        {
            _itemEffects[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as ItemEffect;
        }
        if (_purchasedMessage == null)
        {
            _purchasedMessage = new ElvaRen.Framework.Localization.LocalizedString();
        }
        // The purchase message is read after the effects, matching its write position.
        _purchasedMessage.Unity_Deserialize();
        iosProductID = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        upsellType = (UpsellType)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
    }
    
    /// <summary>
    /// Remaps object references: the localized strings, prefab, icon, each effect and the nested
    /// purchase message. iosProductID and upsellType are plain values and stay as read.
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
        if (_itemEffects != null)
        {
            for (int i = 0; i < _itemEffects.Length; i++)
            {
                _itemEffects[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_itemEffects[i]) as ItemEffect;
            }
        }
        if (_purchasedMessage != null)
        {
            _purchasedMessage.Unity_RemapPPtrs();
        }
    }

    protected internal ItemTypeGold(System.UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Resolves the handle and returns a handle for InAppData, which is null unless something has
    /// set it.
    /// </summary>
    public static unsafe long GetInAppDataHandle(long instance, long* args)
    {
        ItemTypeGold item = (ItemTypeGold)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.InAppData);
    }

    /// <summary>
    /// Same pattern, for the product identifier string.
    /// </summary>
    public static unsafe long GetIOSProductIdHandle(long instance, long* args)
    {
        ItemTypeGold item = (ItemTypeGold)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.IOSProducID);
    }

    /// <summary>
    /// Same pattern, for the purchase message.
    /// </summary>
    public static unsafe long GetPurchasedMessageHandle(long instance, long* args)
    {
        ItemTypeGold item = (ItemTypeGold)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.PurchasedMessage);
    }

    /// <summary>
    /// Same pattern, for the upsell type value.
    /// </summary>
    public static unsafe long GetUpsellTypeHandle(long instance, long* args)
    {
        ItemTypeGold item = (ItemTypeGold)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.UpsellType);
    }

    /// <summary>
    /// The first long at args is itself a handle, resolved to the ProductData stored into
    /// InAppData. args must point to at least one value, and the cast throws if that handle's
    /// object is another type.
    /// </summary>
    public static unsafe long SetInAppDataFromHandle(long instance, long* args)
    {
        ItemTypeGold item = (ItemTypeGold)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.InAppData = (ElvaRen.Messages.ProductData)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
        return -1L;
    }

    /// <summary>
    /// Runs Unity_Deserialize and returns the fixed value -1; the two void entry points below
    /// follow the same pattern.
    /// </summary>
    public static unsafe long InvokeUnityDeserialize10(long instance, long* args)
    {
        ItemTypeGold item = (ItemTypeGold)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs10(long instance, long* args)
    {
        ItemTypeGold item = (ItemTypeGold)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize10(long instance, long* args)
    {
        ItemTypeGold item = (ItemTypeGold)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.Unity_Serialize();
        return -1L;
    }
}
