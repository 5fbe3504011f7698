/*
 * Text-only card: a title, description, link URL and domain, with no image.
 */
using System.Runtime.Serialization;

namespace RenreNex.PCL.Models.Incoming.Cards
{
    [DataContract]
    public class TextAnnouncement : BaseCard
    {
        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }

        [DataMember(Name = "domain")]
        public string Domain { get; set; }
    }
}
