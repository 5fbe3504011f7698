/// <summary>
/// ItemTypeGear.
/// </summary>
using System;
using UnityEngine;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Framework.Localization;

/// <summary>
/// Gear item whose shown and equipped state comes from LemmyVanityItemsHandler, and which adds one
/// VanityEffect reference to the serialized fields it inherits.
/// </summary>
public class ItemTypeGear : ItemTypeWithEffects, UnityEngine.IUnitySerializable
{
    /// <summary>
    /// Vanity effect reference, exposed read-only through VanityEffect and written last in the
    /// stream, after the item effect array.
    /// </summary>
    [SerializeField]
    protected VanityEffect _vanityEffect;

    public ItemTypeGear()
    {
    }

    /// <summary>
    /// Read-only view of _vanityEffect; within this class the value is replaced only by
    /// Unity_Deserialize and Unity_RemapPPtrs.
    /// </summary>
    public VanityEffect VanityEffect
    {
        get
        {
            return _vanityEffect;
        }
    }

    /// <summary>
    /// Reports whether this item is the one the handler currently shows in its slot. Categories are
    /// tested in the fixed order Body, Eye, Trail, Tentacle, and the first match decides; a Body
    /// item is compared against ShownAccessory. For example, an Eye item returns true only when
    /// ShownEye is this same item, and false when another eye is shown. An item in none of the four
    /// categories gets false.
    /// </summary>
    public bool IsShown()
    {
        // Without this guard, the property reads below would throw on a null instance; here the
        // method reports false instead.
        if(LemmyVanityItemsHandler.Instance == null)
        {
            return false;
        }

        if (IsCategory(ItemCategory.Body))
        {
            return LemmyVanityItemsHandler.Instance.ShownAccessory == this;
        }
        
        if (IsCategory(ItemCategory.Eye))
        {
            return LemmyVanityItemsHandler.Instance.ShownEye == this;
        }

        if (IsCategory(ItemCategory.Trail))
        {
            return LemmyVanityItemsHandler.Instance.ShownTrail == this;
        }

        if (IsCategory(ItemCategory.Tentacle))
        {
            return LemmyVanityItemsHandler.Instance.ShownTentacle == this;
        }

        return false;
    }

    /// <summary>
    /// Uses the same category order as IsShown, but asks GetEquippedItem for the matching
    /// VanityType slot. The two answers come from different handler members.
    /// </summary>
    public bool IsEquipped()
    {
        if (LemmyVanityItemsHandler.Instance == null)
        {
            return false;
        }

        if (IsCategory(ItemCategory.Body))
        {
            return LemmyVanityItemsHandler.Instance.GetEquippedItem(VanityType.Body) == this;
        }

        if (IsCategory(ItemCategory.Eye))
        {
            return LemmyVanityItemsHandler.Instance.GetEquippedItem(VanityType.Eye) == this;
        }

        if (IsCategory(ItemCategory.Trail))
        {
            return LemmyVanityItemsHandler.Instance.GetEquippedItem(VanityType.Trail) == this;
        }

        if (IsCategory(ItemCategory.Tentacle))
        {
            return LemmyVanityItemsHandler.Instance.GetEquippedItem(VanityType.Tentacle) == this;
        }

        return false;
    }

    /// <summary>
    /// Writes to the shared SerializedStateWriter in a fixed order: the three localized strings,
    /// then the inherited scalar and object fields, then the effect array as a count plus elements,
    /// then _vanityEffect. Unity_Deserialize reads in exactly this order. Any field added, removed
    /// or moved here must be mirrored there, or every later value is read from the wrong position.
    /// </summary>
    public override void Unity_Serialize()
    {
        // A null localized string is replaced by a new one before writing. The stream therefore
        // always holds all three strings, and serializing changes the object.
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
        // Align follows each boolean write, and the reader aligns at the same points, so both
        // sides stay at matching offsets.
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(NotAvailableOnWin8);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(pickupPrefab);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(_itemKey);
        // The category is stored as its integer value and cast back on reading, so reordering
        // ItemCategory members changes what stored data maps to.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)_category);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_price);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_quantity);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_priority);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(_discount);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(_sentientID);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(_oneTimeBuy);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        // A null array is written as count 0, which Unity_Deserialize turns into an empty array
        // rather than null. Three effects produce the count 3 followed by three object writes.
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
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(_vanityEffect);
    }
    
    /// <summary>
    /// Reads fields back in the order Unity_Serialize wrote them. It creates any missing localized
    /// string first, so each string can read its own part of the stream.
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
        // Objects are cast with as, so a stored object of another type becomes null instead of
        // throwing.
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
        // The array is always reallocated from the stored count, replacing any existing one; a
        // count of 0 gives an empty array.
        _itemEffects = new ItemEffect[UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()];
        for (int i = 0; i < _itemEffects.Length; i++)
        {
            _itemEffects[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as ItemEffect;
        }
        _vanityEffect = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as VanityEffect;
    }
    
    /// <summary>
    /// Swaps each stored object reference for the instance PPtrRemapper returns for it, while the
    /// localized strings remap their own references. Null fields are skipped, and plain values such
    /// as _itemKey or _price stay as they are.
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
            // Elements are remapped one by one and written back in place, keeping the array's
            // length and order.
            for (int i = 0; i < _itemEffects.Length; i++)
            {
                _itemEffects[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_itemEffects[i]) as ItemEffect;
            }
        }
        if (_vanityEffect != null)
        {
            _vanityEffect = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_vanityEffect) as VanityEffect;
        }
    }

    /// <summary>
    /// Chains to the base constructor with the same pointer argument and does nothing else.
    /// </summary>
    protected internal ItemTypeGear(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Resolves the instance handle to an ItemTypeGear through GCHandledObjects, reads VanityEffect
    /// and returns a new handle for it. The cast throws if the handle refers to another type.
    /// </summary>
    public static unsafe long GetVanityEffectHandle(long instance, long* args)
    {
        ItemTypeGear item = (ItemTypeGear)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.VanityEffect);
    }

    /// <summary>
    /// Same pattern, applied to IsEquipped; the boolean result goes through ObjectToGCHandle and
    /// comes back as a handle.
    /// </summary>
    public static unsafe long QueryIsEquipped(long instance, long* args)
    {
        ItemTypeGear item = (ItemTypeGear)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.IsEquipped());
    }

    /// <summary>
    /// Same as QueryIsEquipped, but for IsShown.
    /// </summary>
    public static unsafe long QueryIsShown(long instance, long* args)
    {
        ItemTypeGear item = (ItemTypeGear)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(item.IsShown());
    }

    /// <summary>
    /// Runs Unity_Deserialize on the resolved object and returns the fixed value -1, as the two
    /// void entry points below also do.
    /// </summary>
    public static unsafe long InvokeUnityDeserialize9(long instance, long* args)
    {
        ItemTypeGear item = (ItemTypeGear)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs9(long instance, long* args)
    {
        ItemTypeGear item = (ItemTypeGear)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize9(long instance, long* args)
    {
        ItemTypeGear item = (ItemTypeGear)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
        item.Unity_Serialize();
        return -1L;
    }
}
