/*
 * Base of all feed cards, holding id, viewed flag, created and updated integers, and categories.
 * The KnownType list lets the data-contract serializer accept CrossPromotionSmall,
 * TextAnnouncement and ShortNews where a BaseCard is declared.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace RenreNex.PCL.Models.Incoming.Cards
{
    [DataContract, KnownType(typeof(CrossPromotionSmall)), KnownType(typeof(TextAnnouncement)), KnownType(typeof(ShortNews))]
    public class BaseCard
    {

        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "viewed")]
        public bool Viewed { get; set; }

        [DataMember(Name = "created")]
        public int Created { get; set; }

        [DataMember(Name = "updated")]
        public int Updated { get; set; }

        /// <summary>
        /// No Name is given, so the key is the member name "Categories".
        /// </summary>
        [DataMember]
        public CardCategory[] Categories { get; set; }

        /// <summary>
        /// Renders the whole card as JSON through Json.NET.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
