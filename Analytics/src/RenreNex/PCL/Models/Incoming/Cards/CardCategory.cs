/*
 * Card categories exposed as a data contract. Only the four EnumMember values take part in data
 * contract serialization; ALL and NO_CATEGORY do not.
 */
using System.Runtime.Serialization;

namespace RenreNex.PCL.Models.Incoming.Cards
{
    [DataContract(Name = "categories")]
    public enum CardCategory
    {
        ALL,
        NO_CATEGORY,
        [EnumMember] ADVERTISING,
        [EnumMember] ANNOUNCEMENTS,
        [EnumMember] NEWS,
        [EnumMember] SOCIAL
    }
}
