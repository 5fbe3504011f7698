/*
 * Describes a revive token item that adds no fields of its own and only serializes, deserializes
 * and remaps the base ItemType fields. Unity_Serialize and Unity_Deserialize visit the same fields
 * in the same order, with an Align after each boolean. Each Bridge method resolves a handle to an
 * instance and forwards to one of those three calls.
 */
using ElvaRen.Framework;
using System;

using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
[Category("Items")]
public class ItemTypeReviveToken : ItemType, IUnitySerializable {

    public ItemTypeReviveToken() {
    }

    #region IUnitySerializable Members

    /// <summary>
    /// Any null localized string is replaced with a new one before writing. So a token with no name
    /// still writes a name entry, and it keeps the new object afterwards.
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
      // Each boolean is followed by Align, and Unity_Deserialize aligns at the same three points.
      // A mismatch shifts every later read.
      SerializedStateWriter.Instance.Align();
      SerializedStateWriter.Instance.WriteBoolean(this.NotAvailableOnWin8);
      SerializedStateWriter.Instance.Align();
      SerializedStateWriter.Instance.WriteUnityEngineObject(this.pickupPrefab);
      SerializedStateWriter.Instance.WriteUnityEngineObject(this.icon);
      // _category is stored as its int value and cast back to ItemCategory when read.
      SerializedStateWriter.Instance.WriteString(this._itemKey);
      SerializedStateWriter.Instance.WriteInt32((int)this._category);
      SerializedStateWriter.Instance.WriteInt32(this._price);
      SerializedStateWriter.Instance.WriteInt32(this._quantity);
      SerializedStateWriter.Instance.WriteInt32(this._priority);
      SerializedStateWriter.Instance.WriteSingle(this._discount);
      SerializedStateWriter.Instance.WriteInt32(this._sentientID);
      SerializedStateWriter.Instance.WriteBoolean(this._oneTimeBuy);
      SerializedStateWriter.Instance.Align();
    }

    /// <summary>
    /// Reading must follow the write order exactly: the localized strings, rarity, EyeCount,
    /// Difficulty, the two flags, the two object references, then the item key and the remaining
    /// shop fields.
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
      // A stored object that is not an AtlasIcon comes back as null through the as cast instead of
      // raising an error.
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
    }


    /// <summary>
    /// Only object references are remapped. The two direct ones go through PPtrRemapper, and those
    /// inside the localized strings go through their own Unity_RemapPPtrs. Value fields are
    /// untouched.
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
    }
    #endregion
    protected internal ItemTypeReviveToken(System.UIntPtr dummy) : base(dummy) {
    }
    /// <summary>
    /// Casts the object behind the handle to ItemTypeReviveToken, runs the call and returns -1,
    /// since there is no result to wrap; the two bridges below work the same way.
    /// </summary>
    public static unsafe long BridgeReviveTokenDeserialize(long instance, long* args)
    {
        ((ItemTypeReviveToken)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }
    public static unsafe long BridgeReviveTokenRemapPPtrs(long instance, long* args)
    {
        ((ItemTypeReviveToken)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }
    public static unsafe long BridgeReviveTokenSerialize(long instance, long* args)
    {
        ((ItemTypeReviveToken)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
