/*
 * Defines the advertising messages as immutable structs nested in AdMessages: a reward request
 * tied to an item, a request to display an ad, a report of how an ad went, and new ad
 * configuration. Each one carries only readonly fields that are set once in its constructor.
 */
using Assets.Code.Tentacles2Touch.Advertising;
using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	public struct AdMessages
	{
		public struct WatchAdForReward : Message
		{
			public readonly ItemTypeAdReward Item;
			public WatchAdForReward(ItemTypeAdReward item)
			{
				Item = item;
			}
		}

		public struct ShowAd : Message
		{
			public readonly float DelayBeforeShowing;
			public readonly float SecondsToShow;
			public readonly bool ShowIncentivized;

			/// <summary>
			/// Both arguments are optional, so ShowAd(1.5f) gives a delay of 1.5 and SecondsToShow
			/// 0. Only the bool overload can make an incentivized request.
			/// </summary>
			public ShowAd(float delayBeforeShowing = 0, float secondsToShow = 0)
			{
				DelayBeforeShowing = delayBeforeShowing;
				SecondsToShow = secondsToShow;
				ShowIncentivized = false;
			}

			public ShowAd(bool showIncentivized)
			{
				DelayBeforeShowing = 0;
				SecondsToShow = 0;
				ShowIncentivized = showIncentivized;
			}
		}

		public struct AdShown : Message
		{
			public readonly float SecondsShown;
            public readonly float SecondsOfUserEngagement;
            /// <summary>
            /// WasAdShown is kept apart from the two timings, so a report can say that no ad
            /// appeared.
            /// </summary>
            public readonly bool WasAdShown;
			public AdShown(float secondsShown, float secondsOfUserEngagement, bool wasAdShown)
			{
                SecondsOfUserEngagement = secondsOfUserEngagement;
                SecondsShown = secondsShown;
                WasAdShown = wasAdShown;
			}
		}


        public struct UpdatedAdSettings : Message
	    {
            public readonly string ApplicationId;
	        public readonly AdUnit LocalAdUnit;

	        public UpdatedAdSettings(string applicationId, AdUnit localAdUnit)
	        {
	            ApplicationId = applicationId;
	            LocalAdUnit = localAdUnit;
	        }
	    }

    }
}
