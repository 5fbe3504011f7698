/*
 * Feed payload whose response filter adds "feed" and/or "slideup" after "config". With both flags
 * true, the list is config, feed, slideup.
 */
using System.Runtime.Serialization;

namespace Analytics.Data
{
    [DataContract]
    public class FilteredFeedPayload : FeedPayload
    {
        public FilteredFeedPayload(bool shouldRespondWithFeed, bool shouldRespondWithSlideup)
        {
            if (shouldRespondWithFeed)
            {
                responseFilters.Add(FeedKey);
            }

            if (shouldRespondWithSlideup)
            {
                responseFilters.Add(SlideupKey);
            }
        }
    }
}
