using System.Xml.Serialization;

namespace RenreNex.PCL.Configuration
{
    /// <summary>
    /// The XML root element must be named GarriniaConfig. Elements are matched by the names in the
    /// attributes, not by property names, so properties can be renamed but those names cannot
    /// without breaking existing files. An element that is absent leaves its property at the
    /// default: null for strings, zero for FlushInterval.
    /// </summary>
    [XmlRoot("GarriniaConfig")]
    public class XmlSharedConfigurationModel
    {
        /// <summary>
        /// Your Garrinia API Key.
        /// </summary>
        [XmlElement("ApiKey")]
        public string ApiKey { get; set; }

        /// <summary>
        /// The URL to send data to.
        /// </summary>
        [XmlElement("GarriniaServer", IsNullable = true)]
        public string GarriniaServer { get; set; }

        /// <summary>
        /// The address of the production server (used when GarriniaServer is PROD).
        /// </summary>
        [XmlElement("GarriniaProductionUrl")]
        public string GarriniaProductionUrl { get; set; }

        /// <summary>
        /// The address of the sandbox server (used when GarriniaServer is STAGING).
        /// </summary>
        [XmlElement("GarriniaSandboxUrl")]
        public string GarriniaSandboxUrl { get; set; }

        /// <summary>
        /// Number of seconds between data flushes.
        /// </summary>
        [XmlElement("FlushIntervalSeconds", typeof(int))]
        public int FlushInterval { get; set; }

        /// <summary>
        /// Name of the push notification channel that will be used to receive messages.
        /// </summary>
        [XmlElement("PushChannelName", typeof(string))]
        public string HttpNotificationChannelName { get; set; }

        /// <summary>
        /// Name of the push notification service that will be used to receive messages.
        /// </summary>
        [XmlElement("PushServiceName", typeof(string))]
        public string HttpNotificationServiceName { get; set; }

        /// <summary>
        /// The GCM Sender ID.
        /// </summary>
        [XmlElement("GcmSenderId", typeof(string))]
        public string GcmSenderId { get; set; }
    }
}
