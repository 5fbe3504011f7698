#region using
using ElvaRen.Framework;
using ElvaRen.Messages.CommerceMessages;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Lift;
using Lift.Infrastructure;
using UnityEngine;
using PurchaseStatus = ElvaRen.Messages.CommerceMessages.IAPPurchaseDone.PurchaseStatus;
#endregion

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Holds the player's coins and items, plus a list of every change made since that list was
	/// last cleared. Each mutation builds a transaction, appends it to the list, applies it to the
	/// inventory and then marks the vault dirty, in that order.
	/// </summary>
	public class Vault
	{		
		private const string IAPPurchaseID = "IAP purchase";
		protected VaultInventory inventory = new VaultInventory();
		#region Offline Transactions
		/// <summary>
		/// Separates the five transaction fields. A key, item name or reason containing this text
		/// splits into more than five fields, and that line is dropped when it is read back.
		/// </summary>
		private const string FieldDelimiter = "#¤";
		private bool _dirty;
		private readonly List<VaultTransaction> _offlineTransactions = new List<VaultTransaction>();
		#region Initialization
		public void Initialize()
		{
			MessageSystem.Register<IAPPurchaseDone>(IAPPurchaseDone);
		}

		#endregion
		#region Offline properties
		public IEnumerable<VaultTransaction> OfflineTransactions { get { return _offlineTransactions; } }
		#endregion

		public void Load(SaveGame save)
		{
			// Replaces the whole inventory. The offline transaction list is kept as it is.
			inventory = VaultInventory.Create(save.VaultData);
			// Consume all items we may have persisted that should be used
			foreach (string item in inventory.Items.ToArray())
			{
				ItemType itemType = ItemLibrary.Item<ItemType>(item);
				if (itemType != null && !string.IsNullOrEmpty(itemType.ItemBundleKey))
				{
					this.Consume(item, this.Count(item));
				}
			}
			MessageSystem.Send(new VaultChanged());
		}

		/// <summary>
		/// Adds to the existing list without clearing it, so loading the same data twice records
		/// every transaction twice. Lines that fail to parse are skipped silently.
		/// </summary>
		public void LoadTransactions(string data)
		{
			if (!string.IsNullOrEmpty(data))
			{
				// Splitting on Environment.NewLine matches the AppendLine used in
				// GetTransactionData.
				string[] transactions = data.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string transaction in transactions)
				{
					this.ParseTransaction(transaction);
				}
			}
		}
		#region Merging support
		/// <summary>
		/// Writes the inventory and the offline transactions to the save data if they have changed.
		/// </summary>
		public void ConsolidateSaveData()
		{
			// Inventory and transactions are written together, and only if something changed since
			// the last call.
			if (_dirty)
			{
				SessionHandler.Instance.SaveGame.VaultData = inventory.GetOfflineData();
				SaveGameHelper.TransactionData = GetTransactionData();
				_dirty = false;
			}
		}

		private string GetTransactionData()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < _offlineTransactions.Count; i++)
			{
				VaultTransaction t = _offlineTransactions[i];

				// A free debit of 50 is written as "-50" and a paid credit of 200 as "200P".
				// Invariant culture keeps this readable by int.TryParse.
				string coins = t.Coins.ToString(CultureInfo.InvariantCulture) + (t.PaidCoins ? "P" : string.Empty);

				// The field order Key, ItemName, Amount, Reason, coins must match the indices 0 to
				// 4 read in ParseTransaction.
				string dataAdded = string.Join(FieldDelimiter, new[] { t.Key, t.ItemName, t.Amount.ToString(CultureInfo.InvariantCulture), t.Reason, coins });

				sb.AppendLine(dataAdded);
			}
			return sb.ToString();
		}

		private void ParseTransaction(string data)
		{
			// I know I shouldn't use string.Split. I know that Regex can do everything that can be done with
			// string.Split, and quite a bit more on top of that. But Regex is also notoriously slow.
			// Since this is for runtime and Regex complexity isn't likely to give us anything in this
			// case, I prefer the good old, simple, fast, reliable string.Split.
			string[] fields = data.Split(new[] { FieldDelimiter }, StringSplitOptions.None);
			if (fields.Length != 5)
			{
				// error
				return;
			}

			// Amount
			int amount;
			if (!int.TryParse(fields[2], out amount))
			{
				// error
				return;
			}

			// Coin value
			int coins = 0;
			bool paidCoins = false;
			string coinField = fields[4];
			// An empty coin field reads as zero free coins.
			if (!string.IsNullOrEmpty(coinField))
			{
				if (coinField.EndsWith("P"))
				{
					coinField = coinField.Substring(0, coinField.Length - 1);
					paidCoins = true;
				}
				if (!int.TryParse(coinField, out coins))
				{
					// error
					return;
				}
			}

			// Parsed transactions are only queued here. They change the inventory only when
			// ApplyOfflineTransactions runs.
			_offlineTransactions.Add(VaultTransaction.Create(fields[0], fields[1], amount, coins, fields[3], paidCoins));
		}

		#endregion
		#endregion
		#region Rebuild functions
		#region Inventory properties

		/// <summary>
		/// Gets the amount of coins, both free and real money paid.
		/// </summary>
		public int Coins { get { return inventory.Coins; } }
		/// <summary>
		/// Gets the amount of coins gained from free play.
		/// </summary>
		public int FreeCoins { get { return inventory.FreeCoins; } }
		/// <summary>
		/// Gets the amount of coins from real money payment
		/// </summary>
		public int PaidCoins { get { return inventory.PaidCoins; } }
		#endregion
		#region Inventory functions
        public int Count(string key)
        {
            return inventory.Count(key);
        }

		public virtual IEnumerable<string> Items
		{
			get { return inventory.Items; }
		}

		public bool Has(IOffer offer)
		{
			return inventory.Has(offer);
		}

		public bool Has(string key)
		{
			return inventory.Has(key);
		}
		#endregion
		#endregion

		#region Create transactions and update inventory
		protected void OnVaultChanged()
		{
			_dirty = true;
			MessageSystem.Send(new VaultChanged());
		}

		#region Credit

		/// <summary>
		/// Credit currencies to the Vault.
		/// </summary>
		/// <param name="reason">Reason for the credit.</param>
		/// <param name="coinsAdded">Coins that has been credited to the Vault.</param>
		public virtual void Credit(string reason, uint coinsAdded, bool paidGold = false)
		{
			// A zero credit records nothing and sends no message.
			if (coinsAdded == 0)
				return;

			// Values above int.MaxValue wrap to negative in this cast.
			var trans = paidGold ? VaultTransaction.CreatePaidCoins((int)coinsAdded, reason) : VaultTransaction.CreateCoins((int)coinsAdded, reason);
			_offlineTransactions.Add(trans);
			inventory.Apply(trans);
			OnVaultChanged();
				
			// send a message about the added coins --- but not for the IAP purchases, they have their own messages
			if (!reason.Equals(IAPPurchaseID))
			{
				MessageSystem.Send(new FreeGoldAdded(reason, (int)coinsAdded));
			}
		}
		#endregion

		#region Debit

		/// <summary>
		/// Debit currency from the Vault.
		/// Negative credit will result in balance going down.
		/// </summary>
		/// <param name="reason">Reason for the debit.</param>
		/// <param name="coinsRemoved">Coins that will be removed from the balance.</param>
		public virtual void Debit(string reason, uint coinsRemoved)
		{
			if (coinsRemoved == 0)
				return;

			// Always a free-coin debit. Apply takes any shortfall from paid coins: with free 30
			// and paid 100, a debit of 50 leaves free 0 and paid 80.
			var trans = VaultTransaction.CreateCoins(-(int)coinsRemoved, reason);
			_offlineTransactions.Add(trans);
			inventory.Apply(trans);
			OnVaultChanged();
		}

		#endregion

		#region Give

		/// <summary>
		/// Gives the item from the offer provided. If offer is one time buy it will not be given again.
		/// </summary>
		/// <param name="offer">The offer with the item that should be given.</param>
		/// <param name="quantity">Quantity of items to be given.</param>
		public void Give(IOffer offer, int quantity = 1)
		{
			// A one-time offer the player already owns is skipped with no message.
			if (offer.OneTimeBuy && Has(offer))
			{
				return;
			}

			// use the offer key and NOT the bundle key (if there is one)
			Give(offer.Key, quantity);
		}

		/// <summary>
		/// Gives the specified item.
		/// </summary>
		/// <param name="key">The key that identifies the item in the item library.</param>
		/// <param name="quantity">Quantity of items to be given.</param>
		public void Give(string key, int quantity = 1)
		{
			if (string.IsNullOrEmpty(key))
                return;
            
			// use the item key and NOT the bundle key (if there is one), maybe some day items will not have the same key...
			var trans = quantity == 1 ? VaultTransaction.GiveSingleItem(key) : VaultTransaction.GiveMultipleItems(key, key, quantity);
            _offlineTransactions.Add(trans);
			inventory.Apply(trans);
			OnVaultChanged();
		}

		#endregion

		#region Buy

		/// <summary>
		/// Buys the item from the offer provided.
		/// If offer is one time buy it will not be bought again, and no coins will be removed from inventory.
		/// </summary>
		/// <param name="offer"></param>
		public void Buy(IOffer offer)
		{
			if (offer == null || string.IsNullOrEmpty(offer.Key))
				return;

			// In-app offers never spend coins here. They only send a message. Checks run in order,
			// so a guest Xbox account wins over every other status, and a pending cloud merge
			// blocks an online purchase.
			var itemOffer = offer as IInAppPurchasable;
			if (itemOffer != null)
			{
				if (IdentityHandler.Instance.GetSocialId(SocialAccount.XBoxLive).Equals(IdentityHandler.Guest))
				{
					MessageSystem.Send(new IAPPurchaseDone(itemOffer, PurchaseStatus.XBoxNeeded));
				}
				else if (string.IsNullOrEmpty(itemOffer.InAppData.FormattedPrice))
				{
					MessageSystem.Send(new IAPPurchaseDone(itemOffer, PurchaseStatus.NotAvailable));
				}
				else if (TweakableData.Instance.IAP_Disallowed)
				{
					MessageSystem.Send(new IAPPurchaseDone(itemOffer, PurchaseStatus.Offline));
				}
				else if (SaveGameHelper.MustDoCloudMerge && SessionHandler.IsOnline)
				{
					MessageSystem.Send(new IAPPurchaseDone(itemOffer, PurchaseStatus.SyncNeeded));
				}
				else if (SessionHandler.IsOnline)
				{
					MessageSystem.Send(new PurchaseIAP(itemOffer));
				}
				else
				{
					MessageSystem.Send(new IAPPurchaseDone(itemOffer, PurchaseStatus.Offline));
				}
				return;
			}

			// Placed after the in-app branch, so in-app offers are not gated by ownership here.
			if (offer.OneTimeBuy && Has(offer))
				return;

            // Coins includes paid coins. If the total is short, nothing is recorded and no message
            // is sent.
            if (Coins >= offer.Price)
			{
                int oldFree = FreeCoins;
                int oldPaid = PaidCoins;
				// use the bundle key (if one is defined) - original item no longer exists !
				string key = string.IsNullOrEmpty(offer.ItemBundleKey) ? offer.Key : offer.ItemBundleKey;
				// The inventory counts under ItemName, so both factories store the item under the
				// bundle key when one exists.
				var trans = offer.Quantity == 1 ? VaultTransaction.BuySingleItem(key, offer.Price) : VaultTransaction.BuyMultipleItems(offer.Key, key, offer.Quantity, offer.Price);
                _offlineTransactions.Add(trans);
                inventory.Apply(trans);
                // Splits the cost by source: with free 30, paid 100 and price 50, numFree is 30
                // and numPaid is 20.
                int numFree = (oldFree - FreeCoins);
                int numPaid = (oldPaid - PaidCoins);
                MessageSystem.Send(new ItemPurchased(offer, numFree, numPaid));
                OnVaultChanged();
            }
        }

		/// <summary>
		/// Registered in Initialize. Only Done acts: gold offers credit Quantity as paid coins,
		/// then the offer itself is given, then the game saves.
		/// </summary>
		private void IAPPurchaseDone(IAPPurchaseDone message)
		{
			if (message.Status == PurchaseStatus.Success)
			{
				if (message.Offer is ItemTypeGold)
				{
					Credit(IAPPurchaseID, (uint)message.Offer.Quantity, true);
				}
				Give((IOffer)message.Offer);
				SessionHandler.Instance.Save(false);
			}
		}
		#endregion

		#region Consume
        /// <summary>
        /// Consumes one or more items with the specified key.
        /// </summary>
        /// <param name="key">The item with the key that will be consumed (consumable item).</param>
        /// <param name="number">The number that should be consumed from the inventory.</param>
        public virtual void Consume(string key, int number = 1)
		{
			// Invalid input is logged and records no transaction.
			if (string.IsNullOrEmpty(key))
			{
				Debug.LogError("Cannot consume a null item");
			}
            else if (number < 1)
            {
                Debug.LogError("Cannot consume less than one item");
            }
            else
            {
				// The stock is not checked. Apply drops the key once the count reaches zero or
				// below.
				var trans = VaultTransaction.ConsumeItems(key, key, number);
                _offlineTransactions.Add(trans);
				inventory.Apply(trans);
				OnVaultChanged();
            }
		}

		/// <summary>
		/// Consumes one or more items with the specified key if they are available in the inventory.
		/// </summary>
		/// <param name="key">The item with the key that will be consumed (consumable item).</param>
		/// <param name="number">The number that should be consumed from the inventory.</param>
		/// <returns>True if consume was successfull.</returns>
		public bool ConsumeIfAvailable(string key, int number = 1)
        {
            if (Count(key) >= number)
            {
                Consume(key, number);
                return true;
            }
            else
            {
                return false;
            }
        }

		/// <summary>
		/// Consumes all items in the inventory and empties it.
		/// </summary>
		public void ConsumeAllItemsAndCoins()
		{
            // Coins of 0 makes Debit return early. Any paid coins are removed by Apply's overflow
            // into PaidCoins.
            Debit("Emptying vault", (uint)Coins);
            var items = inventory.Items.ToArray();
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i];
                Consume(item, inventory.Count(item));
            }
        }
		
		#endregion
		#endregion

		public void ReplaceData(VaultInventory vaultInventory)
		{
			inventory = vaultInventory;
			// The offline transaction list is kept.
			OnVaultChanged();
		}

		public void WipeOfflineTransactions()
		{
			_offlineTransactions.Clear();
			// Marks the vault dirty without sending VaultChanged, so the next consolidate writes
			// empty transaction data.
			_dirty = true;
		}

		public void Reset()
		{
			_offlineTransactions.Clear();
			inventory = new VaultInventory();
			OnVaultChanged();
		}

		/// <summary>
		/// Replays the list on top of the current inventory without clearing it, so each further
		/// call applies it again. A transaction that throws is logged and skipped.
		/// </summary>
		public void ApplyOfflineTransactions()
		{
			foreach (VaultTransaction offlineTransaction in _offlineTransactions)
			{
				try
				{
					inventory.Apply(offlineTransaction);
				}
				catch (Exception)
				{
					Debug.Log("Exception during transaction merging with: " + offlineTransaction);
				}
			}
			// A balance of -40 gets a free credit of 40, bringing Coins to 0. This top-up is not
			// queued in the list and does not mark the vault dirty.
			if (Coins < 0)
			{
				int oweCoins = -Coins;
				inventory.Apply(VaultTransaction.CreateCoins(oweCoins, "Offline play resulted in negative currency."));
				MessageSystem.Send(new OfflineSyncCredit(oweCoins));
			}
			MessageSystem.Send(new VaultChanged());
		}
	}
}
