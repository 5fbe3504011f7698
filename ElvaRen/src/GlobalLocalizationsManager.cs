/*
 * Gathers the shared localized texts into one object, which the singleton base creates from the
 * prefab at Creator.ResourcePath. Each text is a LocalizedString field, and the fields are grouped
 * into nested serializable classes. The prefab's inspector therefore shows warnings, store, ad,
 * info, reward, accessibility and live tile texts as separate groups. Awake hands over to the base
 * first and then moves the object into the permanent framework folder of the scene hierarchy. Only
 * RewardStrings has logic: it picks one of its text sets at random.
 */
using System;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Keys of the texts that no single screen owns: dialog buttons, warnings, store and ad
	/// dialogs, news and requests, toast texts and reward replacements. Loaded from its resource
	/// prefab; a key left unset shows the localizer's "no key" text.
	/// </summary>
	public class GlobalLocalizationsManager : MonoRSCSingleton<GlobalLocalizationsManager, GlobalLocalizationsManager.Creator>
	{
		/// <summary>
		/// Every field starts as a new LocalizedString, so code that reads one gets an object even
		/// where the prefab sets no value for it.
		/// </summary>
		public LocalizedString BasicOK = new LocalizedString();
		public LocalizedString BasicCancel = new LocalizedString();
		public LocalizedString BasicClose = new LocalizedString();
		public LocalizedString BasicInfo = new LocalizedString();

		public LocalizedString TierName = new LocalizedString();
		public LocalizedString TierInfinifiteScore = new LocalizedString();

		public LocalizedString XBLErrorTitle = new LocalizedString();
		public LocalizedString XBLAppNeedsUpdateWPTitle = new LocalizedString();
		public LocalizedString XBLAppNeedsUpdateWPText = new LocalizedString();
		public LocalizedString XBLWP8ConnectionInfo = new LocalizedString();

		/// <summary>
		/// The group fields start as new instances too, so a path such as
		/// Warnings.AreYouSureYouWantToRestart can be read without a null check on the group.
		/// </summary>
		public WarningStrings Warnings = new WarningStrings();
		public IAPStrings IAPS = new IAPStrings();
		public AdStrings Ads = new AdStrings();
		public InfoMessages Info = new InfoMessages();
		public RewardStrings Rewards = new RewardStrings();
		public AccessibilityStrings Accessibility = new AccessibilityStrings();
		public LiveTileStrings LiveTile = new LiveTileStrings();

		protected override void Awake()
		{
			// The base Awake runs before the move, so the singleton's own setup is done before the
			// object's place in the hierarchy changes.
			base.Awake();
			OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
		}

		[Serializable]
		public class WarningStrings
		{
			public WarningStrings()
			{
			}

			protected internal WarningStrings(UIntPtr dummy)
			{
			}

			public LocalizedString AreYouSureYouWantToRestart = new LocalizedString();
			public LocalizedString SelectLayerWillLooseProgress = new LocalizedString();
			public LocalizedString SwitchingGameModeWillLooseProgress = new LocalizedString();
		}

		[Serializable]
		public class IAPStrings
		{
			public IAPStrings()
			{
			}

			protected internal IAPStrings(UIntPtr dummy)
			{
			}

			public LocalizedString IAPPurchasedTitle = new LocalizedString();
			public LocalizedString IAPPurchasedOK = new LocalizedString();
			public LocalizedString IapFailedOfflineMessage = new LocalizedString();
			public LocalizedString IapFailedOfflineOK = new LocalizedString();
			public LocalizedString SyncNeededForIAP = new LocalizedString();
			public LocalizedString SyncNeededForIAPOK = new LocalizedString();
			public LocalizedString IAPNotAvailable = new LocalizedString();
			public LocalizedString IAPNeedsXbox = new LocalizedString();
		}

		[Serializable]
		public class AdStrings
		{
			public AdStrings()
			{
			}

			protected internal AdStrings(UIntPtr dummy)
			{
			}

			public LocalizedString AdMustBeWatchedText = new LocalizedString();
			public LocalizedString NoRewardAdText = new LocalizedString();
		}

		[Serializable]
		public class InfoMessages
		{
			public InfoMessages()
			{
			}

			protected internal InfoMessages(UIntPtr dummy)
			{
			}

			public LocalizedString NewInGame = new LocalizedString();
			public LocalizedString RateGameMessage = new LocalizedString();
			public LocalizedString RateButton = new LocalizedString();
			public LocalizedString LikeOnFacebook = new LocalizedString();
			public LocalizedString LikeButton = new LocalizedString();
			public LocalizedString UseXbox = new LocalizedString();
			public LocalizedString UseXboxButton = new LocalizedString();
			public LocalizedString ComeBackToastTitle = new LocalizedString();
			public LocalizedString ComeBackToastText = new LocalizedString();
		}

		/// <summary>
		/// Text sets that replace a reward the player cannot use yet with its worth in coins.
		/// </summary>
		[Serializable]
		public class RewardStrings
		{
			public RewardStrings()
			{
			}

			protected internal RewardStrings(UIntPtr dummy)
			{
			}

			/// <summary>
			/// Starts as an empty array rather than null, so the Length test in
			/// GetRandomRewardStringSet works for a prefab that lists no sets.
			/// </summary>
			public ItemStringsContainer[] RewardStringSets = new ItemStringsContainer[0];

			/// <summary>
			/// One of the sets at random; an empty list gives a set of unset keys.
			/// </summary>
			public ItemStringsContainer GetRandomRewardStringSet()
			{
				if (RewardStringSets.Length == 0)
				{
					// A new container is made on each call and is not stored in RewardStringSets,
					// so later calls still see an empty list.
					return new ItemStringsContainer();
				}
				// The int overload of Random.Range excludes its upper bound: with three sets the
				// index is 0, 1 or 2, never 3.
				return RewardStringSets[UnityEngine.Random.Range(0, RewardStringSets.Length)];
			}
		}

		[Serializable]
		public class ItemStringsContainer
		{
			public ItemStringsContainer()
			{
			}

			protected internal ItemStringsContainer(UIntPtr dummy)
			{
			}

			public LocalizedString CoinsReplacementName = new LocalizedString();
			public LocalizedString CoinsReplacementShortDescription = new LocalizedString();
			public LocalizedString CoinsReplacementLongDescription = new LocalizedString();
		}

		[Serializable]
		public class AccessibilityStrings
		{
			public AccessibilityStrings()
			{
			}

			protected internal AccessibilityStrings(UIntPtr dummy)
			{
			}

		}

		[Serializable]
		public class LiveTileStrings
		{
			public LiveTileStrings()
			{
			}

			protected internal LiveTileStrings(UIntPtr dummy)
			{
			}

		}

		/// <summary>
		/// Passed to the base as its second type argument, so the path comes with the type; the
		/// struct has no fields and holds only this property.
		/// </summary>
		public struct Creator : SingletonCreator
		{
			/// <summary>
			/// The prefab is found under this path, so moving or renaming the prefab needs the same
			/// change here.
			/// </summary>
			public string ResourcePath
			{
				get { return "Core/RSC_GlobalLocalizationsManager"; }
			}
		}

		protected internal GlobalLocalizationsManager(UIntPtr dummy) : base(dummy)
		{
		}
	}
}
