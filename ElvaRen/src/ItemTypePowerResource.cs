/*
 * Describes a power item that carries a power key and a required eye count, decides from the
 * current save game whether that power is unlocked, and writes and reads all its fields through
 * the shared serialized-state writer and reader. Unity_Serialize and Unity_Deserialize must visit
 * the fields in the same order with the same Align calls: base fields first, then PowerKey and
 * requiresEys. Otherwise every later value is read from the wrong position. Unity_RemapPPtrs swaps
 * object references after loading, and each static Bridge method resolves a handle to an instance
 * and forwards to the matching member.
 */
using ElvaRen.Framework;
using System;

using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
[Category("Powers")]
public class ItemTypePowerResource : ItemType, IUnitySerializable {

    /// <summary>
    /// Identifies which power this resource stands for. IsUnlocked compares it with the keys of the
    /// bomb, shield and bezerk resources in ItemLibrary, and it is stored as the enum's int value.
    /// </summary>
    public ItemCategory PowerKey;
    /// <summary>
    /// Backing value for RequiresEyes, written as the last Int32 of the stream, right after
    /// PowerKey.
    /// </summary>
    [SerializeField]
    protected int requiresEys;

    public ItemTypePowerResource() {
    }

	public int RequiresEyes {
		get {
			return requiresEys;
		}
	}
    /// <summary>
    /// Returns true only when PowerKey equals the key of one of the three library resources and the
    /// save game's matching flag is set. For example, a PowerKey equal to shieldResource.PowerKey
    /// with ShieldUnlocked true gives true, while the same key with ShieldUnlocked false falls
    /// through every check and gives false.
    /// </summary>
    public bool IsUnlocked()
    {
        // With no loaded save game nothing counts as unlocked, and the checks below never touch a
        // null SaveGame.
        if (SessionHandler.Instance.SaveGame == null)
            return false;

        if (PowerKey == ItemLibrary.Instance.bombResource.PowerKey && SessionHandler.Instance.SaveGame.BombsUnlocked == true)
            return true;

        if (PowerKey == ItemLibrary.Instance.shieldResource.PowerKey && SessionHandler.Instance.SaveGame.ShieldUnlocked == true)
            return true;

        if (PowerKey == ItemLibrary.Instance.bezerkResource.PowerKey && SessionHandler.Instance.SaveGame.BezerkUnlocked == true)
            return true;

        return false;
    }
    #region IUnitySerializable Members

    /// <summary>
    /// Null localized strings are replaced with new instances before writing, so the stream always
    /// holds three string entries and the object keeps the new strings afterwards.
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
      // An Align follows each boolean, matching the Align calls at the same points in
      // Unity_Deserialize. Dropping one on either side shifts every later field.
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
      // Fields specific to this type come after the base ItemType fields, so the base layout
      // matches the one ItemTypeReviveToken writes.
      SerializedStateWriter.Instance.WriteInt32((int)this.PowerKey);
      SerializedStateWriter.Instance.WriteInt32(this.requiresEys);
    }

    /// <summary>
    /// Reads fields in exactly the order Unity_Serialize writes them. A field added to one method
    /// must be added at the same position in the other.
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
      // The as casts yield null instead of throwing when the stored object is not a GameObject or
      // an AtlasIcon.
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
      this.PowerKey = (ItemCategory)SerializedStateReader.Instance.ReadInt32();
      this.requiresEys = SerializedStateReader.Instance.ReadInt32();
    }


    /// <summary>
    /// Replaces pickupPrefab and icon with the instances PPtrRemapper maps them to, and lets each
    /// localized string remap its own references. Null fields are left as they are.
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

    protected internal ItemTypePowerResource(System.UIntPtr dummy) : base(dummy) {
    }
    /// <summary>
    /// Casts the object behind the handle to this type, reads RequiresEyes and returns the boxed
    /// int wrapped in a new handle. A handle to any other type throws InvalidCastException at the
    /// cast.
    /// </summary>
    public static unsafe long BridgeGetRequiresEyes(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((ItemTypePowerResource)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).RequiresEyes);
    }
    public static unsafe long BridgeIsUnlocked(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((ItemTypePowerResource)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).IsUnlocked());
    }
    /// <summary>
    /// For calls with no result, the bridge returns -1 instead of a result handle.
    /// </summary>
    public static unsafe long BridgeUnityDeserialize(long instance, long* args)
    {
        ((ItemTypePowerResource)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }
    public static unsafe long BridgeUnityRemapPPtrs(long instance, long* args)
    {
        ((ItemTypePowerResource)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }
    public static unsafe long BridgeUnitySerialize(long instance, long* args)
    {
        ((ItemTypePowerResource)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
