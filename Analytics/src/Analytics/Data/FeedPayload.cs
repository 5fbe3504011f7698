/*
 * Builds the request body that says what to sync and which response sections the server should
 * return. The constructor puts the config key first in the protected filter list. Subclasses such
 * as FilteredFeedPayload then append more keys to that same list. HasContent decides whether the
 * payload carries anything worth sending.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace Analytics.Data
{
    [DataContract, KnownType(typeof(FeedbackEvent)), KnownType(typeof(FilteredFeedPayload))]
    public class FeedPayload
    {
        protected const string ConfigKey = "config";
        protected const string FeedKey = "feed";
        protected const string SlideupKey = "slideup";
        const string Data = "data";

        /// <summary>
        /// Ordered section keys; OnlyRespondWith serializes them.
        /// </summary>
        protected readonly System.Collections.Generic.List<string> responseFilters;

        [DataMember(Name = "only_respond_with", EmitDefaultValue = false)]
        public string[] OnlyRespondWith
        {
            // Returns a new array copy on every read, and ToArray never returns null, so the key
            // is always written.
            get
            {
                return responseFilters.ToArray();
            }
        }

        [DataMember(Name = "environment", EmitDefaultValue = false)]
        public AppInfo Environment
        {
            get; set;
        }

        [DataMember(Name = "extras", EmitDefaultValue = false)]
        public SyncPayload Extras
        {
            get; set;

        }

        /// <summary>
        /// Overridable; the base value is "data".
        /// </summary>
        public virtual string PayloadKey
        {
            get { return Data; }
        }

        /// <summary>
        /// Checks in order: any acks, then any session whose HasEvents is true, then any user
        /// properties. Extras and Extras.User must be non-null, or this throws.
        /// </summary>
        public bool HasContent()
        {
            if (Extras.Acks != null && Extras.Acks.Length > 0)
            {
                return true;
            }

            if (Extras.Sessions != null && Extras.Sessions.Any(session => session.HasEvents()))
            {
                return true;
            }

            return Extras.User.Properties().Any();
        }

        public FeedPayload()
        {
            responseFilters = new System.Collections.Generic.List<string>
            { 
                ConfigKey
            };
        }
    }
}
