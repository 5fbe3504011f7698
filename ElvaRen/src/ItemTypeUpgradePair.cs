/*
 * Describes an item with effects plus a PairKey string. It is serialized as the base ItemType
 * fields, then a length-prefixed effects list, then PairKey as the final entry. Unity_Deserialize
 * reads the same sequence back, so PairKey is reached only after the effect count and every effect
 * have been read. Unity_RemapPPtrs swaps object references but leaves PairKey as it is, since it
 * is a plain string. The Bridge methods resolve a handle to an instance and forward to the
 * serialization calls.
 */
using ElvaRen.Framework;
using System;

using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class ItemTypeUpgradePair : ItemTypeWithEffects, IUnitySerializable {

    /// <summary>
    /// A plain string stored after the effects list. It holds no object reference, so remapping
    /// never changes it.
    /// </summary>
    public string PairKey;

    public ItemTypeUpgradePair() {
    }

    #region IUnitySerializable Members

    /// <summary>
    /// Null localized strings are created here before writing, so the stream always has three
    /// string entries in fixed positions.
    /// </summary>
    public override void Unity_Serialize() {
      if (this.nameK == null) {
        this.nameK = new ElvaRen.Framework.Localization.LocalizedString();
      }
      this.nameK.Unity_Serialize();
      if (this.shortDescriptionK == null) {
        this.shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
      }
      this.shortDescriptionK.Unity_Serialize();
      if (this.descriptionK == null) {
        this.descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
      }
      this.descriptionK.Unity_Serialize();
      SerializedStateWriter.Instance.WriteSingle(this.rarity);
      SerializedStateWriter.Instance.WriteInt32(this.EyeCount);
      SerializedStateWriter.Instance.WriteInt32(this.Difficulty);
      SerializedStateWriter.Instance.WriteBoolean(this.NotAvailableOnWP);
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
      // Writing 0 for a null array keeps the count slot in place, so the reader still finds
      // PairKey right after it.
      if (this._itemEffects != null) {
        SerializedStateWriter.Instance.WriteInt32(this._itemEffects.Length);
        for (int i = 0; i < this._itemEffects.Length; i++) {
          SerializedStateWriter.Instance.WriteUnityEngineObject(this._itemEffects[i]);
        }
      } else {
        SerializedStateWriter.Instance.WriteInt32(0);
      }
      // PairKey must stay last in both this method and Unity_Deserialize. If it moved ahead of the
      // effects, the reader would take the count or an effect as the key.
      SerializedStateWriter.Instance.WriteString(this.PairKey);
    }

    /// <summary>
    /// Reads the base fields, the effects and then PairKey in the order Unity_Serialize writes
    /// them, with Align at the same places.
    /// </summary>
    public override void Unity_Deserialize() {
      if (this.nameK == null) {
        this.nameK = new ElvaRen.Framework.Localization.LocalizedString();
      }
      this.nameK.Unity_Deserialize();
      if (this.shortDescriptionK == null) {
        this.shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
      }
      this.shortDescriptionK.Unity_Deserialize();
      if (this.descriptionK == null) {
        this.descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
      }
      this.descriptionK.Unity_Deserialize();
      this.rarity = SerializedStateReader.Instance.ReadSingle();
      this.EyeCount = SerializedStateReader.Instance.ReadInt32();
      this.Difficulty = SerializedStateReader.Instance.ReadInt32();
      this.NotAvailableOnWP = SerializedStateReader.Instance.ReadBoolean();
      SerializedStateReader.Instance.Align();
      this.NotAvailableOnWin8 = SerializedStateReader.Instance.ReadBoolean();
      SerializedStateReader.Instance.Align();
      this.pickupPrefab = SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.GameObject;
      this.icon = SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
      this._itemKey = SerializedStateReader.Instance.ReadString() as String;
      this._category = (ItemCategory)SerializedStateReader.Instance.ReadInt32();
      this._price = SerializedStateReader.Instance.ReadInt32();
      this._quantity = SerializedStateReader.Instance.ReadInt32();
      this._priority = SerializedStateReader.Instance.ReadInt32();
      this._discount = SerializedStateReader.Instance.ReadSingle();
      this._sentientID = SerializedStateReader.Instance.ReadInt32();
      this._oneTimeBuy = SerializedStateReader.Instance.ReadBoolean();
      SerializedStateReader.Instance.Align();
      // Sizes the array from the stored count. With a count of 2, two objects are read and PairKey
      // is the entry after them; a stored 0 gives an empty array.
      this._itemEffects = new ItemEffect[SerializedStateReader.Instance.ReadInt32()];
      for (int i = 0; i < this._itemEffects.Length; i++) {
        this._itemEffects[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as ItemEffect;
      }
      this.PairKey = SerializedStateReader.Instance.ReadString() as String;
    }


    /// <summary>
    /// Remaps pickupPrefab, icon and each effect slot, plus the references inside the localized
    /// strings. Value fields and PairKey stay as they were read.
    /// </summary>
    public override void Unity_RemapPPtrs() {
      if (this.nameK != null) {
        this.nameK.Unity_RemapPPtrs();
      }
      if (this.shortDescriptionK != null) {
        this.shortDescriptionK.Unity_RemapPPtrs();
      }
      if (this.descriptionK != null) {
        this.descriptionK.Unity_RemapPPtrs();
      }
      if (this.pickupPrefab != null) {
        this.pickupPrefab = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.pickupPrefab) as UnityEngine.GameObject;
      }
      if (this.icon != null) {
        this.icon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.icon) as AtlasIcon;
      }
      if (this._itemEffects != null) {
        for (int i = 0; i < this._itemEffects.Length; i++) {
          this._itemEffects[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this._itemEffects[i]) as ItemEffect;
        }
      }

    }
    #endregion
    protected internal ItemTypeUpgradePair(System.UIntPtr dummy) : base(dummy) {
    }
    /// <summary>
    /// Casts the handle's object to ItemTypeUpgradePair, runs the call and returns -1, since these
    /// calls have no result; the two bridges below do the same.
    /// </summary>
    public static unsafe long BridgeUpgradePairDeserialize(long instance, long* args)
    {
        ((ItemTypeUpgradePair)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }
    public static unsafe long BridgeUpgradePairRemapPPtrs(long instance, long* args)
    {
        ((ItemTypeUpgradePair)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }
    public static unsafe long BridgeUpgradePairSerialize(long instance, long* args)
    {
        ((ItemTypeUpgradePair)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
