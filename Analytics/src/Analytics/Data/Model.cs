using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;

namespace Analytics.Data
{
    /// <summary>
    /// DeviceInfo contains information about device and application sent with every API request.
    /// </summary>
    [DataContract]
    public class DeviceInfo
    {
        private string _device_cellular_network;
        private string _device_dpi;
        private string _device_locale;
        private string _device_model;
        private string _device_os_version;
        private string _device_resolution;
        private string _device_time_zone;
        private string _push_token;
        private string _insta_uuid;

        private DeviceIdentifiers _device_ids;

        private string _device_cpu_abi;

        /// <summary>
        /// device make and model
        /// </summary>
        [DataMember(Name = "model", EmitDefaultValue = false)]
        public string Model
        {
            get { return _device_model; }
            set { _device_model = value; }
        }

        /// <summary>
        /// device time zone
        /// </summary>
        [DataMember(Name = "time_zone", EmitDefaultValue = false)]
        public string TimeZone
        {
            get { return _device_time_zone; }
            set { _device_time_zone = value; }
        }

        /// <summary>
        /// device operating system revision
        /// </summary>
        [DataMember(Name = "operating_system", EmitDefaultValue = false)]
        public string OperatingSystem
        {
            get { return _device_os_version; }
            set { _device_os_version = value; }
        }

        /// <summary>
        /// carrier/cell network the device operates on
        /// </summary>
        [DataMember(Name = "carrier", EmitDefaultValue = false)]
        public string Carrier
        {
            get { return _device_cellular_network; }
            set { _device_cellular_network = value; }
        }

        /// <summary>
        /// device locale
        /// </summary>
        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string Locale
        {
            get { return _device_locale; }
            set { _device_locale = value; }
        }

        /// <summary>
        /// screen resolution
        /// </summary>
        [DataMember(Name = "resolution", EmitDefaultValue = false)]
        public string Resolution
        {
            get { return _device_resolution; }
            set { _device_resolution = value; }
        }

        /// <summary>
        /// push token platform specific
        /// </summary>
        [DataMember(Name = "push_token", EmitDefaultValue = false)]
        public string PushToken
        {
            get { return _push_token; }
            set { _push_token = value; }
        }

        /// <summary>
        /// device dpi
        /// </summary>
        [DataMember(Name="dpi", EmitDefaultValue = false)]
        public string Dpi
        {
            get { return _device_dpi; }
            set { _device_dpi = value; }
        }

        /// <summary>
        /// app installation id
        /// </summary>
        [DataMember(Name = "installation_id", EmitDefaultValue = false)]
        public string InstallationId
        {
            get { return _insta_uuid; }
            set { _insta_uuid = value; }
        }

        /// <summary>
        /// Identifiers are nested as their own object, and the whole object is omitted when it is
        /// null.
        /// </summary>
        [DataMember(Name = "device_identifiers", EmitDefaultValue = false)]
        public DeviceIdentifiers DeviceIds
        {
            get { return _device_ids; }
            set { _device_ids = value; }
        }

        /// <summary>
        /// Abi abi
        /// </summary>
        [DataMember(Name="abi", EmitDefaultValue = false)]
        public string Abi
        {
            get { return this._device_cpu_abi; }
            set { _device_cpu_abi = value; }
        }

        public DeviceInfo()
        {

        }
    }

    [DataContract]
    public class AppInfo
    {
        /// <summary>
        /// The environment fields are always emitted, so unset strings appear as null in the JSON.
        /// </summary>
        [DataMember(Name = "sdk_version")]
        public string SdkVersion { get; set; }

        [DataMember(Name = "now")]
        public double Now { get { return UnixClock.NowUnixSeconds(); } private set { } }

        [DataMember(Name = "bundle_indentifier")]
        public string BundleIdentifier { get; set; }

        [DataMember(Name = "version_name")]
        public string VersionName { get; set; }
    }

    /// <summary>
    /// Event is object describing custom event 
    /// </summary>
    [DataContract]
    public class AnalyticsEvent
    {
        private const string EventObjectType_CUSTOM_EVENT = "ce";
        private const string EventObjectType_PURCHASE = "p";
        private const string EventObjectType_PUSH_CLICK = "pc";
        private const string EventObjectType_COUNTER = "i";
        private const string EventObjectType_INT_EVENT = "ie";

        private const string UserActionEventDataType_Card_Impression = "ci";
        private const string UserActionEventDataType_Card_Click = "cc";
        private const string UserActionEventDataType_Slideup_Impression = "si";
        private const string UserActionEventDataType_Slideup_Click = "sc";
        private const string UserActionEventDataType_Int = "inc";

        private string _eventObjectType;
        private double _timeStamp;
        private JObject _eventData;

        /// <summary>
        /// Getter-Setter for event name
        /// </summary>
        [DataMember(Name = "n", EmitDefaultValue = false)]
        public string Name
        {
            // The "n" key carries the event type code ("ce", "p", "pc", "i", "ie", "ci", "cc",
            // "si", "sc", "inc"), not the user-facing name. Custom events carry their own name
            // inside Data under "n".
            get { return _eventObjectType; }
            set { _eventObjectType = value; }
        }

        /// <summary>
        /// UTC time of event creation
        /// </summary>
        [DataMember(Name = "t", EmitDefaultValue = false)]
        public double Time
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        /// <summary>
        /// Getter-Setter events eventObjectData
        /// </summary>
        [DataMember(Name = "d", EmitDefaultValue = false)]
        public JObject Data
        {
            get { return _eventData; }
            set { _eventData = value; }
        }

        /// <summary>
        /// Default ctor for AnalyticsEvent
        /// </summary>
        public AnalyticsEvent()
        {
        }

        /// <summary>
        /// Creates an event of the given type with its data
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="eventObjectData"></param>
        private AnalyticsEvent(string eventName, JObject eventObjectData)
        {
            Name = eventName;
            Data = eventObjectData;
            // The timestamp is taken when the event object is built, so it records creation time
            // rather than send time.
            Time = UnixClock.NowUnixSeconds();
        }


        /// <summary>
        /// Creates a custom event (ce) with eventObjectName
        /// </summary>
        /// <param name="eventName"></param>
        public static AnalyticsEvent CreateCustomEvent(string eventName)
        {
            return new AnalyticsEvent(EventObjectType_CUSTOM_EVENT, new JObject(new JProperty("n", eventName)));
        }        

        /// <summary>
        /// Creates a AnalyticsEvent for in app purchases
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="currencyCode"></param>
        /// <param name="price"></param>
        public static AnalyticsEvent CreatePurchase(string productId, string currencyCode, decimal price)
        {
            // The decimal price is stored as a JSON number under "p", and the currency code goes
            // under "c" as given, with no format checks.
            return new AnalyticsEvent(EventObjectType_PURCHASE, new JObject(new JProperty("pid", productId), new JProperty("c", currencyCode), new JProperty("p", price)));
        }

        /// <summary>
        /// Creates a AnalyticsEvent for push clicks
        /// </summary>
        /// <param name="cid"></param>
        public static AnalyticsEvent CreatePushClick(string cid)
        {
            return new AnalyticsEvent(EventObjectType_PUSH_CLICK, new JObject(new JProperty("cid", cid)));
        }

        private static AnalyticsEvent CreateInternalCustomEvent(string name)
        {
            // Built-in custom events share the "ce" type code with user custom events and are told
            // apart only by their reserved short names ("f", "tw", "g").
            return new AnalyticsEvent(EventObjectType_CUSTOM_EVENT, new JObject(new JProperty("n", name)));
        }

        public static AnalyticsEvent CreateFeedEvent()
        {
            return CreateInternalCustomEvent("f");
        }

        public static AnalyticsEvent CreateTwitterEvent()
        {
            return CreateInternalCustomEvent("tw");
        }

        public static AnalyticsEvent CreateGoogleEvent()
        {
            return CreateInternalCustomEvent("g");
        }

        public static AnalyticsEvent CreateImpressionEvent(string name)
        {
            // Counter events ("i") carry just a name. The displayed-feed and displayed-feedback
            // impressions reuse this with fixed names.
            return new AnalyticsEvent(EventObjectType_COUNTER, new JObject(new JProperty("n", name)));
        }

        /// <summary>
        /// Creates an interaction error event.
        /// </summary>
        /// <param name="error">error</param>
        /// <returns></returns>
        public static AnalyticsEvent CreateInteractionErrorEvent(string error)
        {
            return new AnalyticsEvent(EventObjectType_INT_EVENT, new JObject(new JProperty("e", error)));
        }

        /// <summary>
        /// Creates a slideup impression event
        /// </summary>
        /// <param name="campaignId">campaign id</param>
        /// <param name="cardId">card id</param>
        /// <returns></returns>
        public static AnalyticsEvent CreateSlideupImpression(string campaignId, string cardId)
        {
            JProperty container = null;
            if (!string.IsNullOrWhiteSpace(campaignId))
            {
                container = new JProperty("campaign_ids", new JArray(campaignId));
            }
            else if (!string.IsNullOrWhiteSpace(cardId))
            {
                container = new JProperty("card_ids", new JArray(cardId));
            }
            // A campaign id takes precedence: when both ids are given, only "campaign_ids" is sent
            // and the card id is dropped. Each list holds exactly one id.
            return new AnalyticsEvent(UserActionEventDataType_Slideup_Impression, new JObject(container));
        }

        public static AnalyticsEvent CreateSlideupClick(string campaignId, string cardId)
        {
            JProperty container = null;
            if (!string.IsNullOrWhiteSpace(campaignId))
            {
                container = new JProperty("campaign_ids", new JArray(campaignId));
            }
            else if (!string.IsNullOrWhiteSpace(cardId))
            {
                container = new JProperty("card_ids", new JArray(cardId));
            }
            // Same precedence as the impression: a campaign id wins over a card id, and only one
            // of the two keys is sent, under the slideup click code "sc".
            return new AnalyticsEvent(UserActionEventDataType_Slideup_Click, new JObject(container));
        }

        public static AnalyticsEvent CreateFeedDisplayedEvent()
        {
            return CreateImpressionEvent(UserActionEventData.FeedDisplayed);
        }

        public static AnalyticsEvent CreateFeedbackDisplayedEvent()
        {
            return CreateImpressionEvent(UserActionEventData.FeedbackDisplayed);
        }

        public static AnalyticsEvent CreateCardImpressions(string[] cards)
        {
            // Each card id becomes its own JSON string. For cards {"a","b"} the data is
            // {"ids":["a","b"]}. A null array throws when Select runs, while an empty array sends
            // "ids":[].
            return new AnalyticsEvent(UserActionEventDataType_Card_Impression, new JObject(new JProperty("ids", new JArray(cards.Select(i => new JValue(i))))));
        }

        public static AnalyticsEvent CreateCardClicks(string[] cards)
        {
            return new AnalyticsEvent(UserActionEventDataType_Card_Click, new JObject(new JProperty("ids", new JArray(cards.Select(i => new JValue(i))))));
        }

        public static AnalyticsEvent CreateIncrement(string key, int value)
        {
            // The increment is sent as {"key":..., "value":...}. For key "x" and value 3 this
            // gives {"key":"x","value":3}. Negative values pass through unchanged.
            return new AnalyticsEvent(UserActionEventDataType_Int, new JObject(new JProperty("key", key), new JProperty("value", value)));
        }

        private static class UserActionEventData
        {
            public const string FeedDisplayed = "feed_displayed";
            public const string FeedbackDisplayed = "feedback_displayed";
        }
    }


    /// <summary>
    /// Session object represents single application session.
    /// </summary>
    [DataContract]
    public class Session
    {
        private string _session_guid;
        private double _session_start_time;
        private double _session_end_time;
        private LocationData _session_location;
        private AnalyticsEvent[] medias;
        private int _session_collapsed_events_count;

        /// <summary>
        /// session guid
        /// </summary>
        [DataMember(Name = "guid", EmitDefaultValue = false)]
        public string Guid
        {
            get { return _session_guid; }
            set { _session_guid = value; }
        }

        /// <summary>
        /// session start time
        /// </summary>
        [DataMember(Name = "start_time", EmitDefaultValue = false)]
        public double StartTime
        {
            get { return _session_start_time; }
            set { _session_start_time = value; }
        }

        /// <summary>
        /// session end time
        /// </summary>
        [DataMember(Name = "end_time", EmitDefaultValue = false)]
        public double EndTime
        {
            get { return _session_end_time; }
            set { _session_end_time = value; }
        }

        /// <summary>
        /// location
        /// </summary>
        [DataMember(Name = "location", EmitDefaultValue = false)]
        public LocationData Location
        {
            get { return _session_location; }
            set { _session_location = value; }
        }

        /// <summary>
        /// events recorded during this session
        /// </summary>
        [DataMember(Name = "events", EmitDefaultValue = false)]
        public AnalyticsEvent[] Events
        {
            get { return medias; }
            set { medias = value; }
        }

        /// <summary>
        /// collapsed events count
        /// </summary>
        [DataMember(Name="collapsed_events")]
        public int CollapsedEvents
        {
            // Collapsed events has no EmitDefaultValue = false, so a count of zero is still
            // serialized. The server therefore always receives the field.
            get { return _session_collapsed_events_count; }
            set { _session_collapsed_events_count = value; }
        }

        public bool HasEvents()
        {
            // A session counts as worth sending when it has been closed (a non-zero end time) or
            // recorded at least one event, so an ended session with no events is still included.
            bool hasEndTime = this.EndTime != 0.0;
            bool hasMedia = this.Events != null && this.Events.Length > 0;

            return hasEndTime || hasMedia;
        }
    }

    /// <summary>
    /// Users payload container object. 
    /// </summary>
    public class UserRecord : JObject
    {
        private readonly UserId _userPayloadClassType;

        /// <summary>
        /// .Ctor for UserRecord
        /// </summary>
        /// <param name="classType"></param>
        /// <param name="other"></param>
        public UserRecord(UserId classType, object other) : base(other)
        {
            _userPayloadClassType = classType;
        }

        public UserId Identity
        {
            get
            {
                return _userPayloadClassType;
            }
        }

        protected bool IsSameUser(UserRecord other)
        {
            // Two records match only when their JSON content is deeply equal and their identities
            // are equal. Property order and values both take part in the JToken comparison.
            return JToken.DeepEquals(this, other) && Equals(Identity, other.Identity);
        }

        /// <summary>
        /// .Equals
        /// </summary>
        /// <param name="obj"></param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass instance never equals a base
            // UserRecord with the same content.
            if (obj.GetType() != GetType()) return false;
            return IsSameUser((UserRecord) obj);
        }

        /// <summary>
        /// .GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (Identity != null ? Identity.GetHashCode() : 0);
                // The hash combines the identity with the deep JSON content hash. The unchecked block
                // lets the multiply and add wrap on overflow instead of throwing. A null identity
                // contributes 0.
                return hashCode + 17 * JToken.EqualityComparer.GetHashCode(this);
            }
        }

        /// <summary>
        /// ==
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        public static bool operator ==(UserRecord left, UserRecord right)
        {
            // This goes through object.Equals(a, b), which handles null on either side before
            // calling the override. Calling == inside the override would recurse.
            return Equals(left, right);
        }

        /// <summary>
        /// !=
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        public static bool operator !=(UserRecord left, UserRecord right)
        {
            return !Equals(left, right);
        }
    }

    /// <summary>
    /// SessionAck is an affirmation that the server has sealed the session.
    /// </summary>
    [DataContract]
    public class SessionAck
    {
        /// <summary>
        /// guid of the session.
        /// </summary>
        [DataMember(Name = "session_id", EmitDefaultValue = false)]
        public string SessionId { get; set; }

        /// <summary>
        /// whether the session is sealed.
        /// </summary>
        [DataMember(Name = "sealed", EmitDefaultValue = false)]
        public bool Sealed { get; set; }
        
        /// <summary>
        /// count of processed events in that session.
        /// </summary>
        [DataMember(Name="event_count")]
        public int EventCount { get; set; }
    }


    /*     ***************************    MOBILE API MODELS   ************************************    */

    /// <summary>
    /// FeedbackEvent is object for the contents of a POST request to the /feedback endpoint.
    /// </summary>
    [DataContract]
    public class FeedbackEvent : FeedPayload
    {
        [DataMember(Name = "feedback", EmitDefaultValue = false)]
        public FeedbackMessage Feedback { get; set; }

        /// <summary>
        /// This key names the payload section for the base payload type and matches the "feedback"
        /// data member name.
        /// </summary>
        public override string PayloadKey
        {
            get { return "feedback"; }
        }
    }

    /// <summary>
    /// FeedbackMessage contains the default POST body sent to the /feedback endpoint.
    /// </summary>
    [DataContract]
    public class FeedbackMessage
    {
        [DataMember(Name = "device", EmitDefaultValue = false)]
        public DeviceInfo Device { get; set; }

        [DataMember(Name = "environment", EmitDefaultValue = false)]
        public AppInfo EnvironmentObject { get; set; }

        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }

        /// <summary>
        /// IsBug is always emitted, so a plain message still sends "is_bug": false.
        /// </summary>
        [DataMember(Name = "is_bug")]
        public bool IsBug { get; set; }

        [DataMember(Name = "reply_to", EmitDefaultValue = false)]
        public string ReplyTo { get; set; }

        [DataMember(Name = "user_id", EmitDefaultValue = false)]
        public string UserId { get; set; }
    }

    /// <summary>
    /// SyncPayload is object for the contents of a POST request to the /data endpoint.
    /// </summary>
    [DataContract]
    public class SyncPayload
    {          
        [DataMember(Name = "device", EmitDefaultValue = false)]
        public DeviceInfo Device { get; set; }

        /// <summary>
        /// Sessions and acks are omitted when null, but an empty array is still written.
        /// </summary>
        [DataMember(Name = "sessions", EmitDefaultValue = false)]
        public Session[] Sessions { get; set; }

        [DataMember(Name = "acks", EmitDefaultValue = false)]
        public SessionAck[] Acks { get; set; }

        /// <summary>
        /// The user record is itself a JObject, so it is written as its raw JSON content rather
        /// than as a data contract.
        /// </summary>
        [DataMember(Name = "user", EmitDefaultValue = false)]
        public UserRecord User { get; set; }
    }
}
