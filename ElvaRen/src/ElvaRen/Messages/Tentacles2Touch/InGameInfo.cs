/*
 * Defines message payload structs, each implementing Message, that carry one or two references
 * about in-game events: challenges, owned or picked-up items, egg and hammer pairs, and
 * tombstones.
 */
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;

namespace ElvaRen.Messages.Tentacles2Touch
{
	/// <summary>
	/// Holds no data of its own and only groups the nested message types under one name.
	/// </summary>
	public struct InGameInfo
	{
		public struct CurrentChallengeInfo : Message
		{
			public BaseChallenge challenge;

			public CurrentChallengeInfo(BaseChallenge challenge)
			{
				this.challenge = challenge;
			}
		}

		public struct ChallengeCompletedInfo : Message
		{
			public BaseChallenge challenge;

			public ChallengeCompletedInfo(BaseChallenge challenge)
			{
				this.challenge = challenge;
			}
		}

		public struct ChallengeStartedInfo : Message
		{
			public BaseChallenge challenge;

			public ChallengeStartedInfo(BaseChallenge challenge)
			{
				this.challenge = challenge;
			}
		}

		/// <summary>
		/// Carries only the item's string key, not the item object.
		/// </summary>
		public struct AllreadyOwnInfo : Message
		{
			public string itemKey;

			public AllreadyOwnInfo(string itemKey)
			{
				this.itemKey = itemKey;
			}
		}

		/// <summary>
		/// Pairs the two items in one message so a receiver gets both together.
		/// </summary>
		public struct EggHammerMatchInfo : Message
		{
			public ItemTypeEgg eggItem;
			public ItemTypeHammer hammerItem;

			public EggHammerMatchInfo(ItemTypeEgg eggItem, ItemTypeHammer hammerItem)
			{
				this.eggItem = eggItem;
				this.hammerItem = hammerItem;
			}
		}

		public struct PickedUpItemInfo : Message
		{
			public string itemKey;

			public PickedUpItemInfo(string itemKey)
			{
				this.itemKey = itemKey;
			}
		}

		public struct TombstoneInfo : Message
		{
			public Tombstone tombstone;

			public TombstoneInfo(Tombstone tombstone)
			{
				this.tombstone = tombstone;
			}
		}
	}
}
