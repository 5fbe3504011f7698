/*
 * Records one vault change: a coin delta, an item-count delta, or both, tagged with a key, an item
 * name and a reason. Coin-only factories set the item name to COINS, so IsCoins is true and
 * VaultInventory.Apply skips item counts. Buy factories pair a negative coin value with a positive
 * amount, and ConsumeItems negates the amount. Because Amount defaults to 1, the single-item give
 * and buy factories add one item.
 */
#region using
using UnityEngine;
#endregion

namespace ElvaRen.Tentacles2Touch
{
	public class VaultTransaction
	{
        public enum TransactionStatus
        {
            NotProcessed,
            BeingProcessed,
            Done,
            Error
        }
        public const string COINS = "Coins";
        public string Key = string.Empty;

        public string ItemName = string.Empty;
        public int Amount = 1;
        public int Coins;
        public string Reason = string.Empty;
		public bool PaidCoins;
        public TransactionStatus Status;
        /// <summary>
        /// The private constructor means instances come only from the static factories.
        /// </summary>
        private VaultTransaction() { }

        /// <summary>
        /// Rebuilds a transaction from stored fields, including the paid flag, as read back from
        /// the saved text.
        /// </summary>
        internal static VaultTransaction Create(string key, string itemName, int amount, int coins, string reason, bool paidCoins)
        {
            return new VaultTransaction { Key = key, ItemName = itemName, Reason = reason, Amount = amount, Coins = coins, PaidCoins = paidCoins };
        }

        public static VaultTransaction CreateCoins(int amount, string reason)
        {
            return new VaultTransaction { Key = COINS, ItemName = COINS, Reason = reason, Coins = amount };
        }

		public static VaultTransaction CreatePaidCoins(int amount, string reason)
		{
			return new VaultTransaction { Key = COINS, ItemName = COINS, Reason = reason, Coins = amount, PaidCoins = true };
		}

        /// <summary>
        /// PaidCoins stays false here, so Apply takes the price from free coins first and then from
        /// paid coins.
        /// </summary>
        public static VaultTransaction BuySingleItem(string key, int price)
        {
            return new VaultTransaction
                       {
                           Key = key,
                           ItemName = key,
                           Coins = -price,
                        };
        }

        public static VaultTransaction BuyMultipleItems(string key, string itemName, int amount, int totalPrice)
        {
            return new VaultTransaction
                       {
                           Key = key,
                           ItemName = itemName,
                           Amount = amount,
                           Coins = -totalPrice,
                       };
        }

        public static VaultTransaction ConsumeItems(string key, string itemName, int amount)
        {
            return
                new VaultTransaction
                    {
                        Key = key,
                        ItemName = itemName,
                        Amount = -amount,
                    };
        }

        public static VaultTransaction GiveSingleItem(string key)
        {
            return new VaultTransaction { Key = key, ItemName = key };
        }

        public static VaultTransaction GiveMultipleItems(string key, string itemName, int amount)
        {
            return new VaultTransaction { Key = key, ItemName = itemName, Amount = amount };
        }
        
        /// <summary>
        /// The check uses ItemName, not Key, so any transaction whose item name equals COINS is
        /// treated as coin-only.
        /// </summary>
        public bool IsCoins { get { return ItemName == COINS; } }

        public override string ToString()
        {
            if (IsCoins)
            {
                return string.Format("{0} coins - {1}", Coins, Reason);
            }
            // The coins value is placeholder {4}, which is printed before the reason. For example,
            // Amount 2, ItemName "potion", Key "potion", Coins -50 and an empty Reason give "2 of
            // potion with key potion for -50 - ".
            return string.Format("{0} of {1} with key {2} for {4} - {3}", Amount, ItemName, Key, Reason, Coins);
        }
	}
}
