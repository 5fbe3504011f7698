/*
 * Keeps a coin balance split into free and paid pools, plus a count for each item key, and
 * converts it to and from a line-based text form. Create and Parse read rows tagged F (or C), P or
 * I, and GetOfflineData writes them back in that same shape. Apply folds one VaultTransaction into
 * the pools and counts, and Coins is always the sum of the two pools.
 */
#region using
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
#endregion

namespace ElvaRen.Tentacles2Touch
{
	public class VaultInventory
	{
		private const string FieldDelimiter = "#¤";

		/// <summary>
		/// Maps each item key to its count. Apply removes a key once a decrease leaves it at zero
		/// or below, while Parse stores whatever count the data holds.
		/// </summary>
		private readonly Dictionary<string, int> Inventory = new Dictionary<string, int>();

		/// <summary>
		/// Gets the amount of coins, both free and real money paid.
		/// </summary>
		public int Coins
		{
			get { return FreeCoins + PaidCoins; }
		}

		/// <summary>
		/// Gets the amount of coins gained from free play.
		/// </summary>
		public int FreeCoins { get; private set; }

		/// <summary>
		/// Gets the amount of coins from real money payment
		/// </summary>
		public int PaidCoins { get; private set; }

		public int Count(string key)
		{
			if (string.IsNullOrEmpty(key))
			{
				return 0;
			}

			int val;
			if (!Inventory.TryGetValue(key, out val))
				return 0;

			return val;
		}

		public bool Has(IOffer offer)
		{
			// A bundle key, when set, takes precedence over the offer key, so an offer is owned
			// when its bundle item is in the inventory.
			if (string.IsNullOrEmpty(offer.ItemBundleKey))
			{
				return Inventory.ContainsKey(offer.Key);
			}
			return Inventory.ContainsKey(offer.ItemBundleKey);
		}

        public bool Has(string key)
        {
            return Inventory.ContainsKey(key);
        }

		public virtual IEnumerable<string> Items
		{
			get { return Inventory.Keys; }
		}

		public string GetOfflineData()
		{
			StringBuilder sb = new StringBuilder();
			// A pool that is zero or negative writes no row, so reading the text back leaves that
			// pool at 0.
			if (FreeCoins > 0)
			{
				sb.AppendLine("F" + FreeCoins.ToString(CultureInfo.InvariantCulture));
			}
			if (PaidCoins > 0)
			{
				sb.AppendLine("P" + PaidCoins.ToString(CultureInfo.InvariantCulture));
			}

            lock (Inventory)
            {
                foreach (KeyValuePair<string, int> i in Inventory)
                {
                    // An item "sword" with count 3 becomes the row "Isword#¤3".
                    sb.AppendLine("I" + string.Join(FieldDelimiter, new[] { i.Key, i.Value.ToString() }));
                }
            }

			return sb.ToString();
		}

		public void Parse(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return;
			}
			string[] rows = s.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			foreach (var row in rows)
			{
				// The first character picks the row kind and the rest is its payload. 'T' rows and
				// unknown tags are skipped, and a later row of the same kind overwrites an earlier
				// one.
				char line = row[0];
				string data = row.Substring(1);
				switch (line)
				{
					case 'C': // F is new, but remains backwards compatible with "coins" usage.
					case 'F':
					{
						int coins;
						if (int.TryParse(data, out coins))
						{
							FreeCoins = coins;
						}
						break;
					}
					case 'P':
					{
						int coins;
						if (int.TryParse(data, out coins))
						{
							PaidCoins = coins;
						}
						break;
					}
					case 'I':
						ParseInventoryItem(data);
						break;
					case 'T':
						break;
					default:
						break;
				}

			}
		}

		private void ParseInventoryItem(string data)
        {
            string[] fields = data.Split(new[] { FieldDelimiter }, StringSplitOptions.None);
			if (fields.Length == 2)
			{
				int amount;
				if (int.TryParse(fields[1], out amount))
				{
					// Rows with the wrong field count or a non-numeric count are dropped silently.
					// A repeated key keeps its last value.
					Inventory[fields[0]] = amount;
				}
			}
		}

		public static VaultInventory Create(string vaultData)
		{
			// If parsing throws, the caller receives null instead of a partly filled inventory.
			try
			{
				var inventory = new VaultInventory();
				inventory.Parse(vaultData);
				return inventory;
			}
			catch(Exception)
			{
				return null;
			}
		}

		public void Apply(VaultTransaction trans)
		{
			if (trans.PaidCoins)
			{
				// Paid transactions change PaidCoins directly, with no floor at zero.
				PaidCoins += trans.Coins;
			}
			else
			{
				FreeCoins += trans.Coins;

				// check if too many coins has been spent, and remove from paid coins as well
				if (FreeCoins < 0)
				{
					PaidCoins += FreeCoins;
					FreeCoins = 0;
					if (PaidCoins < 0)
					{
						PaidCoins = 0;
					}
				}
			}

			if (!trans.IsCoins)
			{
				if (trans.Amount > 0)
				{
					if (Inventory.ContainsKey(trans.ItemName))
					{
						Inventory[trans.ItemName] += trans.Amount;
					}
					else
					{
						Inventory.Add(trans.ItemName, trans.Amount);
					}
				}
				else if (trans.Amount < 0)
				{
					// A missing key reads as 0. For example, count 2 with an amount of -5 gives
					// -3, so the key is removed.
					int num;
					Inventory.TryGetValue(trans.ItemName, out num);

					var newNum = num + trans.Amount;
					if (newNum > 0)
					{
						Inventory[trans.ItemName] = newNum;
					}
					else
					{
						Inventory.Remove(trans.ItemName);
					}
				}
			}
		}
	}
}
