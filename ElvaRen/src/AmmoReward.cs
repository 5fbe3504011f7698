/*
 * Grants one of three power resources, picked at random, as a reward, and pays coins instead when
 * the picked resource is locked. GenerateReward must run first: it sets selectedResource, and
 * GetRandomResource fills the name, descriptions and icon as it picks. The locked branch then
 * replaces that text with a coin message. ApplyReward later reads the same selectedResource to
 * choose between giving the item and crediting Price × Amount coins. Unity_Serialize and
 * Unity_Deserialize write and read the fields in one fixed order, and static Invoke methods let
 * the WinRT bridge call each member.
 */
using System;
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Tentacles2Touch;

[Category("Rewards")]
public class AmmoReward : BaseReward, UnityEngine.IUnitySerializable
{
    /// <summary>
    /// Stays null until GenerateReward runs; before then, GiveReward has no resource and
    /// AwardCategory returns the zero category.
    /// </summary>
    private ItemTypePowerResource selectedResource = null;

    /// <summary>
    /// Each of the three resources has a name, short description and long description;
    /// GetRandomResource copies the set that matches its pick into the inherited display fields.
    /// </summary>
    public LocalizedString BezerkRewardName;
    public LocalizedString BezerkShortDescription;
    public LocalizedString BezerkLongDescription;

    public LocalizedString BombRewardName;
    public LocalizedString BombShortDescription;
    public LocalizedString BombLongDescription;

    public LocalizedString ShieldRewardName;
    public LocalizedString ShieldShortDescription;
    public LocalizedString ShieldLongDescription;
   

    /// <summary>
    /// Shown in place of the resource icon when the picked resource is locked and the reward is
    /// paid in coins.
    /// </summary>
    public AtlasIcon PayoutIcon;

	/// <summary>
	/// Multiplies both the item count given and the coin amount credited, so the two payouts stay
	/// in step.
	/// </summary>
	public int Amount = 1;

    public AmmoReward()
    {
    }
	
	public override void GenerateReward()
	{
        // Besides returning the pick, this call sets the display text and icon. The locked branch
        // below overwrites them, so it must run after this call.
        selectedResource = GetRandomResource();

        if (!selectedResource.IsUnlocked())
        {
            // Any of several coin-replacement string sets may be chosen here, so the wording can
            // differ between rewards.
            GlobalLocalizationsManager.ItemStringsContainer itemStrings = GlobalLocalizationsManager.Instance.Rewards.GetRandomRewardStringSet();

            // The product is cast to uint before formatting. For example, Price 50 and Amount 3
            // give "150 " followed by the replacement coin name.
            RewardNameL = ((uint)(selectedResource.Price * Amount)).ToString() + " " + itemStrings.CoinsReplacementName.Text;
            ShortDescriptionL = itemStrings.CoinsReplacementShortDescription.Text;
            LongDescriptionL = itemStrings.CoinsReplacementLongDescription.Text;
            Icon = PayoutIcon;
        }		
	}

    /// <summary>
    /// Both ApplyReward overloads lead to GiveReward; the friend argument in the other overload is
    /// not used.
    /// </summary>
    public override void ApplyReward(string reason)
    {
        GiveReward(reason);
    }

    public override void ApplyReward(string reason, string friend)
    {
        GiveReward(reason);
    }

    void GiveReward(string reason)
    {
        // The unlock state is checked again here at payout time rather than taken from
        // GenerateReward. The payout follows whatever the state is now.
        if (selectedResource.IsUnlocked())
        {
            // The unlocked path adds Amount units of the resource, identified by its Key.
            IdentityHandler.Vault.Give(selectedResource.Key, Amount);
        }
        else
        {
            // The locked path credits the same Price × Amount sum that GenerateReward showed in
            // the reward name, tagged with the reason string.
            IdentityHandler.Vault.Credit(reason, ((uint)(selectedResource.Price * Amount)), false);
        }
    }

    private ItemTypePowerResource GetRandomResource()
    {
        // The integer overload of Random.Range excludes its upper bound, so this returns 0, 1 or
        // 2, each about a third of the time.
        int random = UnityEngine.Random.Range(0,3);

        switch (random)
        {
            case 0:
                RewardNameL = BezerkRewardName.Text;
                ShortDescriptionL = BezerkShortDescription.Text;
                LongDescriptionL = BezerkLongDescription.Text;
                Icon = ItemLibrary.Instance.bezerkResource.icon;
                return ItemLibrary.Instance.bezerkResource;
            case 1:
                RewardNameL = BombRewardName.Text;
                ShortDescriptionL = BombShortDescription.Text;
                LongDescriptionL = BombLongDescription.Text;
                Icon = ItemLibrary.Instance.bombResource.icon;
                return ItemLibrary.Instance.bombResource;
            // Covers 2, the only value left in the range, so the shield is picked here.
            default:
                RewardNameL = ShieldRewardName.Text;
                ShortDescriptionL = ShieldShortDescription.Text;
                LongDescriptionL = ShieldLongDescription.Text;
                Icon = ItemLibrary.Instance.shieldResource.icon;
                return ItemLibrary.Instance.shieldResource;
        }
    }
    
    /// <summary>
    /// Reports the resource's own category when the reward pays the item, and Gold when it pays
    /// coins, matching the GiveReward branches.
    /// </summary>
    public override ItemCategory AwardCategory
    {
        get
        {
            if (selectedResource != null)
            {
                if (selectedResource.IsUnlocked())
                    return selectedResource.Category;
                else
                    return ItemCategory.Gold;
            }
            // The enum's zero value is returned before GenerateReward has picked a resource.
            return (ItemCategory)0;
        }
    }

    public override float Rarity
    {
        get { return 0f; }
    }




    // Autogenerated by Unity
    override public void Unity_Serialize()
    {
        // Unity_Deserialize reads fields in exactly this sequence, so adding or reordering a field
        // means changing both methods together.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(objectID);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(rarity);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(Amount);
        // An empty LocalizedString is created for a null field, so the nested serializer always
        // has an object and the stream keeps the same layout.
        if (BezerkRewardName == null) BezerkRewardName = new LocalizedString();
        BezerkRewardName.Unity_Serialize();
        if (BezerkShortDescription == null) BezerkShortDescription = new LocalizedString();
        BezerkShortDescription.Unity_Serialize();
        if (BezerkLongDescription == null) BezerkLongDescription = new LocalizedString();
        BezerkLongDescription.Unity_Serialize();
        if (BombRewardName == null) BombRewardName = new LocalizedString();
        BombRewardName.Unity_Serialize();
        if (BombShortDescription == null) BombShortDescription = new LocalizedString();
        BombShortDescription.Unity_Serialize();
        if (BombLongDescription == null) BombLongDescription = new LocalizedString();
        BombLongDescription.Unity_Serialize();
        if (ShieldRewardName == null) ShieldRewardName = new LocalizedString();
        ShieldRewardName.Unity_Serialize();
        if (ShieldShortDescription == null) ShieldShortDescription = new LocalizedString();
        ShieldShortDescription.Unity_Serialize();
        if (ShieldLongDescription == null) ShieldLongDescription = new LocalizedString();
        ShieldLongDescription.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(PayoutIcon);
    }
    override public void Unity_Deserialize()
    {
        // Reads mirror the writes in Unity_Serialize one for one; a mismatch would shift every
        // later value.
        objectID = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        rarity = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        Amount = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        if (BezerkRewardName == null) BezerkRewardName = new LocalizedString();
        BezerkRewardName.Unity_Deserialize();
        if (BezerkShortDescription == null) BezerkShortDescription = new LocalizedString();
        BezerkShortDescription.Unity_Deserialize();
        if (BezerkLongDescription == null) BezerkLongDescription = new LocalizedString();
        BezerkLongDescription.Unity_Deserialize();
        if (BombRewardName == null) BombRewardName = new LocalizedString();
        BombRewardName.Unity_Deserialize();
        if (BombShortDescription == null) BombShortDescription = new LocalizedString();
        BombShortDescription.Unity_Deserialize();
        if (BombLongDescription == null) BombLongDescription = new LocalizedString();
        BombLongDescription.Unity_Deserialize();
        if (ShieldRewardName == null) ShieldRewardName = new LocalizedString();
        ShieldRewardName.Unity_Deserialize();
        if (ShieldShortDescription == null) ShieldShortDescription = new LocalizedString();
        ShieldShortDescription.Unity_Deserialize();
        if (ShieldLongDescription == null) ShieldLongDescription = new LocalizedString();
        ShieldLongDescription.Unity_Deserialize();
        // A stored object that is not an AtlasIcon comes back as null because of the as-cast.
        PayoutIcon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
    }
    override public void Unity_RemapPPtrs()
    {
        // Nested strings remap their own object references; null ones are skipped.
        if (BezerkRewardName != null) BezerkRewardName.Unity_RemapPPtrs();
        if (BezerkShortDescription != null) BezerkShortDescription.Unity_RemapPPtrs();
        if (BezerkLongDescription != null) BezerkLongDescription.Unity_RemapPPtrs();
        if (BombRewardName != null) BombRewardName.Unity_RemapPPtrs();
        if (BombShortDescription != null) BombShortDescription.Unity_RemapPPtrs();
        if (BombLongDescription != null) BombLongDescription.Unity_RemapPPtrs();
        if (ShieldRewardName != null) ShieldRewardName.Unity_RemapPPtrs();
        if (ShieldShortDescription != null) ShieldShortDescription.Unity_RemapPPtrs();
        if (ShieldLongDescription != null) ShieldLongDescription.Unity_RemapPPtrs();
        // The cast to object compares the reference itself and skips any equality overload on the
        // icon's type.
        if ((object)PayoutIcon != null) {
            PayoutIcon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(PayoutIcon) as AtlasIcon;
        }
    }

    //| Support for WinRT
    protected internal AmmoReward(UIntPtr dummy) : base(dummy) {}
    /// <summary>
    /// Resolves the instance handle to the AmmoReward, reads the first argument slot as a pointer
    /// to a UTF-16 string, and returns -1 because ApplyReward has no result.
    /// </summary>
    public static unsafe long InvokeApplyReward(long instance, long* args)
    {
        ((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ApplyReward(global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)(args + 0)));
        return -1;
    }
    /// <summary>
    /// Argument slot 0 holds the reason and slot 1 holds the friend, both read as UTF-16 string
    /// pointers.
    /// </summary>
    public static unsafe long InvokeApplyRewardWithFriend(long instance, long* args)
    {
        ((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ApplyReward(global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)(args + 0)), global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)(args + 1)));
        return -1;
    }
    public static unsafe long InvokeGenerateReward(long instance, long* args)
    {
        ((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).GenerateReward();
        return -1;
    }
    /// <summary>
    /// The enum result is passed to ObjectToGCHandle so that it can cross the bridge as a long.
    /// </summary>
    public static unsafe long InvokeGetAwardCategory(long instance, long* args)
    {
        return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).AwardCategory);
    }
    public static unsafe long InvokeGetRarity(long instance, long* args)
    {
        return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Rarity);
    }
    /// <summary>
    /// Invoking this through the bridge also overwrites the display text and icon, as it does in
    /// GenerateReward. It does not set selectedResource, though.
    /// </summary>
    public static unsafe long InvokeGetRandomResource(long instance, long* args)
    {
        return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).GetRandomResource());
    }
    /// <summary>
    /// Calls GiveReward directly, which does the same work as either ApplyReward overload.
    /// </summary>
    public static unsafe long InvokeGiveReward(long instance, long* args)
    {
        ((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).GiveReward(global::System.Runtime.InteropServices.Marshal.PtrToStringUni(*(global::System.IntPtr*)(args + 0)));
        return -1;
    }
    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }
    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }
    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((global::AmmoReward)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
    //| End Support for WinRT
}
