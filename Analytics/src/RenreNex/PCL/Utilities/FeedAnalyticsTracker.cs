/*
 * Forwards feed, impression and click events to an event logger. Impressions are deduplicated by
 * card id through a set kept for the tracker's lifetime, until ClearCardImpressions empties it and
 * lets each id be logged once more.
 */
using System.Collections.Generic;

namespace RenreNex.PCL.Utilities
{
    public class FeedAnalyticsTracker
    {
        private readonly IEventLogger _eventLogger;
        /// <summary>
        /// Holds the ids already logged as impressions.
        /// </summary>
        private readonly HashSet<string> _cardImpressions;

        public FeedAnalyticsTracker(IEventLogger eventLogger)
        {
            _eventLogger = eventLogger;
            _cardImpressions = new HashSet<string>();
        }

        public void LogFeedDisplayed()
        {
            _eventLogger.LogFeedDisplayed();
        }

        public void LogCardImpression(string cardId)
        {
            if (!_cardImpressions.Contains(cardId))
            {
                // only log the impression if this card model hasn't been seen before
                _cardImpressions.Add(cardId);
                _eventLogger.LogFeedCardImpression(cardId);
            }
        }

        /// <summary>
        /// Clicks are not deduplicated, so every call is logged.
        /// </summary>
        public void LogCardClick(string cardId)
        {
            _eventLogger.LogFeedCardClick(cardId);
        }

        public void ClearCardImpressions()
        {
            _cardImpressions.Clear();
        }
    }
}
