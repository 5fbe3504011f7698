/*
 * Extras block of an API response: SDK config, session acknowledgements, feed cards and a slideup.
 * Acks, feed and slideup are left out when serializing if they are null.
 */
using System.Runtime.Serialization;
using RenreNex.PCL.Models.Incoming.Cards;

namespace Analytics.Data
{
    [DataContract]
    public class ResponseExtras
    {
        [DataMember(Name = "config")]
        public SdkConfig Config { get; set; }

        [DataMember(Name = "acks", EmitDefaultValue = false)]
        public SessionAck[] Acks { get; set; }

        [DataMember(Name = "feed", EmitDefaultValue = false)]
        public BaseCard[] Feed { get; set; }

        [DataMember(Name = "slideup", EmitDefaultValue = false)]
        public RenreNex.PCL.Models.Incoming.Slideup Slideup { get; set; }
    }
}
