/*
 * Describes a temporary item with a list of item effects that cannot be bought while it is the
 * item ItemEffectManager currently holds as its temporary item. Serialization writes the base
 * ItemType fields and then a length-prefixed list of effects. Unity_Deserialize reads them back in
 * the same order and rebuilds the array from that count. Unity_RemapPPtrs then swaps every object
 * reference, including each effect, and the Bridge methods forward from a handle to CanBuy or to
 * the three serialization calls.
 */
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using System;

using UnityEngine;
using UnityEngine.Serialization;

public class ItemTypeTemporary : ItemTypeWithEffects, IUnitySerializable {

    public ItemTypeTemporary() {
    }

    #region IUnitySerializable Members

    /// <summary>
    /// Refuses the purchase when this item equals ItemEffectManager's current TemporaryItem.
    /// Otherwise the base class's rules decide, so every other condition still comes from there.
    /// </summary>
    public override bool CanBuy()
    {
        if (Equals(ItemEffectManager.Instance.TemporaryItem))
        {
            return false;
        }
        return base.CanBuy();
    }

    /// <summary>
    /// Null localized strings are created here before writing, so the stream always carries three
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
      // The effect count goes ahead of the effects so the reader knows how many objects follow. A
      // null array is written as a count of 0.
      if (this._itemEffects != null) {
        SerializedStateWriter.Instance.WriteInt32(this._itemEffects.Length);
        for (int i = 0; i < this._itemEffects.Length; i++) {
          SerializedStateWriter.Instance.WriteUnityEngineObject(this._itemEffects[i]);
        }
      } else {
        SerializedStateWriter.Instance.WriteInt32(0);
      }

    }

    /// <summary>
    /// Reads the same fields in the same order as Unity_Serialize, including the Align calls,
    /// before reading the effect count and the effects.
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
      // The array is sized from the stored count, so an item saved with a null _itemEffects comes
      // back with an empty array, not null. A count of 3 makes a three-slot array and reads three
      // objects, each cast to ItemEffect.
      this._itemEffects = new ItemEffect[SerializedStateReader.Instance.ReadInt32()];
      for (int i = 0; i < this._itemEffects.Length; i++) {
        this._itemEffects[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as ItemEffect;
      }
    }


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
      // Each slot of a non-null effects array is passed to PPtrRemapper and replaced by the
      // instance it maps to.
      if (this._itemEffects != null) {
        for (int i = 0; i < this._itemEffects.Length; i++) {
          this._itemEffects[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this._itemEffects[i]) as ItemEffect;
        }
      }
    }
    #endregion
    protected internal ItemTypeTemporary(System.UIntPtr dummy) : base(dummy) {
    }
    /// <summary>
    /// Wraps the bool that CanBuy returns in a new GC handle for the caller.
    /// </summary>
    public static unsafe long BridgeTemporaryCanBuy(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((ItemTypeTemporary)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CanBuy());
    }
    /// <summary>
    /// This bridge and the two below return -1 because there is no result to hand back.
    /// </summary>
    public static unsafe long BridgeTemporaryDeserialize(long instance, long* args)
    {
        ((ItemTypeTemporary)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }
    public static unsafe long BridgeTemporaryRemapPPtrs(long instance, long* args)
    {
        ((ItemTypeTemporary)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }
    public static unsafe long BridgeTemporarySerialize(long instance, long* args)
    {
        ((ItemTypeTemporary)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
