/*
 * Spends Vault coins on items: power upgrades, temporary items whose free and paid coin spend is
 * reported, ad rewards handed to the ad flow, and plain purchases. Each buy method returns true
 * when a purchase path ran and false when coins fall short.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.AdMessages;

public static class Inventory
{
	/// <summary>
	/// Buying a power also consumes one unit of its opposite power if the Vault holds it.
	/// </summary>
	static bool BuyPower(ItemTypeUpgradePair item)
	{
		if (IdentityHandler.Vault.Coins >= item.Price)
		{
			IdentityHandler.Vault.Buy(item);
			ItemTypeUpgradePair oppositeItem = ItemLibrary.Instance.GetOppositePowerItem(item);
			if (oppositeItem != null && IdentityHandler.Vault.Has(oppositeItem.Key))
			{ 
				IdentityHandler.Vault.Consume(oppositeItem.Key, 1); 
			}
			return true;
		}
		return false;
	}

	public static bool BuyItemType(ItemType item)
	{
		if (item is ItemTypeUpgradePair)
		{
			return BuyPower(item as ItemTypeUpgradePair);
		}
		else if (item is IInAppPurchasable || IdentityHandler.Vault.Coins >= item.Price)
		{
			if (item.IsCategory(ItemCategory.Temporary))
			{
				if (ItemEffectManager.Instance.TemporaryItem != null)
				{
					SessionHandler.Instance.SaveGame.HasReplacedTempItem = true;
				}
				// Balances taken before the debit; e.g. 50 free and 30 paid that become 0 and 20
				// give deltas of 50 and 10.
				int freeCoins = IdentityHandler.Vault.FreeCoins;
                int paidCoins = IdentityHandler.Vault.PaidCoins;
				
				ItemEffectManager.Instance.ActivateTemporaryItem(item as ItemTypeTemporary);
                IdentityHandler.Vault.Debit("Temporary Item", (uint)item.Price);
				SessionHandler.Instance.SaveGame.HasBoughtTempItem = true;
				 
                int deltaFree = freeCoins - IdentityHandler.Vault.FreeCoins;
                int deltaPaid = paidCoins - IdentityHandler.Vault.PaidCoins;

                MessageSystem.Send(new ItemPurchased(item, deltaFree, deltaPaid));
			}
			else if (item is ItemTypeAdReward)
			{
				// Returns true at once, though the reward is granted elsewhere.
				MessageSystem.Send(new WatchAdForReward(item as ItemTypeAdReward));
			}
			else
			{ 
				IdentityHandler.Vault.Buy(item);
			} 
			return true;
		}
		return false; 
	} 
}
