/*
 * Picks a random unowned vanity item whose price and rarity lie inside configured inclusive ranges
 * and grants it, or pays a fixed coin amount when none qualifies. GenerateReward makes the choice
 * and stores it in itemToGive, which GiveReward, AwardCategory and Rarity read afterwards, so
 * GenerateReward must run before ApplyReward. Display texts and icon come from the chosen item, or
 * from the coin strings in the fallback case.
 */
using UnityEngine;
using System.Collections.Generic;

[ElvaRen.Framework.Category("Rewards")]
public class VanityReward : BaseReward
{
    /// <summary>
    /// Select the rarity range (0-1).
    /// </summary>
    public float RarityMin;
    public float RarityMax;

    /// <summary>
    /// Give vanity upgrade in this price range.
    /// </summary>
    public int PriceMin;
    public int PriceMax;

    /// <summary>
    /// If no item, give this amount of cash instead.
    /// </summary>
    public int payoutValue;

    /// <summary>
    /// Null means the coin fallback, and it is also null before any GenerateReward call.
    /// </summary>
    private ItemType itemToGive;

    // Money name
    public ElvaRen.Framework.Localization.LocalizedString CoinsRewardName;
    public ElvaRen.Framework.Localization.LocalizedString CoinsShortDescription;
    public ElvaRen.Framework.Localization.LocalizedString CoinsLongDescription;


    #region implemented abstract members of BaseReward

    public override void GenerateReward()
    {
        GenerateRandomUpgrade();
        if (itemToGive != null)
        {
            RewardNameL = itemToGive.Name;
            ShortDescriptionL = itemToGive.ShortDescription;
            LongDescriptionL = itemToGive.Description;
            Icon = itemToGive.icon;
		}
		else
		{
			uint value = (uint)payoutValue;
			// For example, a payoutValue of 250 gives a name of "250 " followed by the localized
			// coin name.
			RewardNameL = value.ToString() + " " + CoinsRewardName.Text;
			ShortDescriptionL = CoinsShortDescription.Text;
			LongDescriptionL = CoinsLongDescription.Text;
			Icon = null;
		}
    }

    public override void ApplyReward(string reason)
    {
		GiveReward(reason);
    }

	public override void ApplyReward(string reason, string friend)
	{
		GiveReward(reason);
	}

	private void GiveReward(string reason)
	{
		if (itemToGive != null)
		{
			IdentityHandler.Vault.Give(itemToGive.Key, 1);
			ElvaRen.Framework.MonoRSCSingleton<PitStopFlow, PitStopFlow.Creator>.Instance.AddNewItem(itemToGive);
		}
		else
		{
			IdentityHandler.Vault.Credit(reason, (uint)payoutValue, false);
		}
	}
	
    private void GenerateRandomUpgrade()
    {
		// get a random one. But we need one that is within 
		List<ItemType> possibles = new List<ItemType>();
        foreach (var item in ElvaRen.Framework.MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.VanityItems)
        {
            // Both bounds are inclusive, and items the vault already has are skipped, so the same
            // item is not handed out twice.
            if (item.Price <= PriceMax &&
                item.Price >= PriceMin &&
                item.rarity <= RarityMax &&
                item.rarity >= RarityMin &&
                !IdentityHandler.Vault.Has(item.Key))
            {
                possibles.Add(item);
            }
        }
		
		// did we find one?
        if (possibles.Count > 0)
        {
            // The integer overload of Random.Range excludes its upper bound, so the index runs
            // from 0 to Count - 1.
            itemToGive = possibles[Random.Range(0, possibles.Count)];
        }
        else
        {
            itemToGive = null;
        }
    }

    public override ItemCategory AwardCategory
	{
		get
		{
	        if (itemToGive != null)
				return itemToGive.Category;
	        // The coin fallback is reported as Gold.
	        return ItemCategory.Gold;
		}
	}

    public override float Rarity
	{
		get
		{
	        if (itemToGive != null)
				return itemToGive.rarity;
			return 0.0f;
		}
	}

    #endregion
}
