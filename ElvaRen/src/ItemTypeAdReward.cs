/*
 * Item type for a reward tied to watching something, adding a gold amount, a watch duration and a
 * localized message shown afterwards, all read-only. It extends ItemTypeWithEffects, and its
 * serialization overrides repeat the whole ItemType field sequence directly instead of calling the
 * base, then write the item effects array and finally its own three fields. Any change to the
 * layout in ItemType must therefore be copied into these overrides. Unity_Deserialize mirrors that
 * order, and Unity_RemapPPtrs also remaps each effect.
 */
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class ItemTypeAdReward : ItemTypeWithEffects, IUnitySerializable
{
    // Fields
    [SerializeField]
    protected int _goldReward;
    [SerializeField]
    protected ElvaRen.Framework.Localization.LocalizedString _messageAfterWatching;
    /// <summary>
    /// Thirty seconds for new assets; serialized data replaces it.
    /// </summary>
    [SerializeField]
    protected int _secondsToWatch = 30;

    public ItemTypeAdReward()
    {
    }

    // Properties
    public int GoldReward { get {
        return this._goldReward;
    }
    }
    public ElvaRen.Framework.Localization.LocalizedString MessageAfterWatching { get {
        return this._messageAfterWatching;
    }
    }
    public int SecondsToWatch { get {
        return this._secondsToWatch;
    }
    }

    // Methods
    public override void Unity_Serialize()
    {
        if (nameK == null) {
            nameK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        nameK.Unity_Serialize();
        if (shortDescriptionK == null) {
            shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        shortDescriptionK.Unity_Serialize();
        if (descriptionK == null) {
            descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        descriptionK.Unity_Serialize();
        SerializedStateWriter.Instance.WriteSingle(rarity);
        SerializedStateWriter.Instance.WriteInt32(EyeCount);
        SerializedStateWriter.Instance.WriteInt32(Difficulty);
        SerializedStateWriter.Instance.WriteBoolean(NotAvailableOnWP);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(NotAvailableOnWin8);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteUnityEngineObject(pickupPrefab);
        SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
        SerializedStateWriter.Instance.WriteString(_itemKey);
        SerializedStateWriter.Instance.WriteInt32(((int) _category));
        SerializedStateWriter.Instance.WriteInt32(_price);
        SerializedStateWriter.Instance.WriteInt32(_quantity);
        SerializedStateWriter.Instance.WriteInt32(_priority);
        SerializedStateWriter.Instance.WriteSingle(_discount);
        SerializedStateWriter.Instance.WriteInt32(_sentientID);
        SerializedStateWriter.Instance.WriteBoolean(_oneTimeBuy);
        SerializedStateWriter.Instance.Align();
        // The effect array is written as its length followed by one object reference per element;
        // a null array is written as length 0, so three effects give 3 and then three references.
        if (_itemEffects == null) {
            SerializedStateWriter.Instance.WriteInt32(0);
        } else {
            SerializedStateWriter.Instance.WriteInt32(_itemEffects.Length);
            for (int i = 0; i < _itemEffects.Length; i++) {
                SerializedStateWriter.Instance.WriteUnityEngineObject(_itemEffects[i]);
            }
        }
        // The message is written after gold and seconds, not in declaration order;
        // Unity_Deserialize reads in this same order.
        SerializedStateWriter.Instance.WriteInt32(_goldReward);
        SerializedStateWriter.Instance.WriteInt32(_secondsToWatch);
        // A missing message is replaced by an empty localized string so it can write its part of
        // the stream.
        if (_messageAfterWatching == null) {
            _messageAfterWatching = new ElvaRen.Framework.Localization.LocalizedString();
        }
        _messageAfterWatching.Unity_Serialize();
    }
    /// <summary>
    /// Reads back the same sequence Unity_Serialize writes, base fields first, then effects, gold,
    /// seconds and message.
    /// </summary>
    public override void Unity_Deserialize()
    {
        if (nameK == null) {
            nameK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        nameK.Unity_Deserialize();
        if (shortDescriptionK == null) {
            shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        shortDescriptionK.Unity_Deserialize();
        if (descriptionK == null) {
            descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        descriptionK.Unity_Deserialize();
        rarity = SerializedStateReader.Instance.ReadSingle();
        EyeCount = SerializedStateReader.Instance.ReadInt32();
        Difficulty = SerializedStateReader.Instance.ReadInt32();
        NotAvailableOnWP = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        NotAvailableOnWin8 = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        pickupPrefab = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
        icon = SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
        _itemKey = SerializedStateReader.Instance.ReadString();
        _category = (ItemCategory) SerializedStateReader.Instance.ReadInt32();
        _price = SerializedStateReader.Instance.ReadInt32();
        _quantity = SerializedStateReader.Instance.ReadInt32();
        _priority = SerializedStateReader.Instance.ReadInt32();
        _discount = SerializedStateReader.Instance.ReadSingle();
        _sentientID = SerializedStateReader.Instance.ReadInt32();
        _oneTimeBuy = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        // A new array is always allocated from the stored length, so an array that was null when
        // written comes back as an empty array rather than null.
        _itemEffects = new ItemEffect[SerializedStateReader.Instance.ReadInt32()];
        for (int i = 0; i < _itemEffects.Length; i++) {
            // An element of the wrong type becomes null through the as cast.
            _itemEffects[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as ItemEffect;
        }
        _goldReward = SerializedStateReader.Instance.ReadInt32();
        _secondsToWatch = SerializedStateReader.Instance.ReadInt32();
        if (_messageAfterWatching == null) {
            _messageAfterWatching = new ElvaRen.Framework.Localization.LocalizedString();
        }
        _messageAfterWatching.Unity_Deserialize();
    }
    /// <summary>
    /// Remaps the base references as ItemType does, then each effect element and the message's own
    /// references.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (nameK != null) {
            nameK.Unity_RemapPPtrs();
        }
        if (shortDescriptionK != null) {
            shortDescriptionK.Unity_RemapPPtrs();
        }
        if (descriptionK != null) {
            descriptionK.Unity_RemapPPtrs();
        }
        if ((object) pickupPrefab != null) {
            pickupPrefab = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(pickupPrefab) as GameObject;
        }
        if ((object) icon != null) {
            icon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon;
        }
        // Each effect slot is replaced in place with the instance the remapper returns for it.
        if (_itemEffects != null) {
            for (int i = 0; i < _itemEffects.Length; i++) {
                _itemEffects[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_itemEffects[i]) as ItemEffect;
            }
        }
        if (_messageAfterWatching != null) {
            _messageAfterWatching.Unity_RemapPPtrs();
        }
    }
    protected internal ItemTypeAdReward(System.UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// These follow the same handle pattern as the ItemType exports, returning each read-only
    /// property wrapped as a handle.
    /// </summary>
    public static unsafe long ExportGoldReward(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemTypeAdReward) GCHandledObjects.GCHandleToObject(instance)).GoldReward);
    }
    public static unsafe long ExportMessageAfterWatching(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemTypeAdReward) GCHandledObjects.GCHandleToObject(instance)).MessageAfterWatching);
    }
    public static unsafe long ExportSecondsToWatch(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemTypeAdReward) GCHandledObjects.GCHandleToObject(instance)).SecondsToWatch);
    }
    /// <summary>
    /// Expose this class's serialization overrides through handles; like the other void exports
    /// they return -1.
    /// </summary>
    public static unsafe long ExportDeserialize2(long instance, long* args)
    {
        ((ItemTypeAdReward) GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }
    public static unsafe long ExportRemapPPtrs2(long instance, long* args)
    {
        ((ItemTypeAdReward) GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }
    public static unsafe long ExportSerialize2(long instance, long* args)
    {
        ((ItemTypeAdReward) GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
