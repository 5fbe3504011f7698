/*
 * Card that promotes another app. It holds a title, subtitle, caption, image, rating, review count
 * and price, plus store identifiers.
 */
using System.Runtime.Serialization;

namespace RenreNex.PCL.Models.Incoming.Cards
{
    [DataContract]
    public class CrossPromotionSmall : BaseCard
    {
        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "subtitle")]
        public string Subtitle { get; set; }

        [DataMember(Name = "caption")]
        public string Caption { get; set; }

        [DataMember(Name = "image")]
        public string ImageUrl { get; set; }

        [DataMember(Name = "rating")]
        public double Rating { get; set; }

        /// <summary>
        /// Read from the "reviews" key.
        /// </summary>
        [DataMember(Name = "reviews")]
        public int ReviewCount { get; set; }

        /// <summary>
        /// Decimal keeps the price exact rather than binary floating point.
        /// </summary>
        [DataMember(Name = "price")]
        public decimal Price { get; set; }

        /// <summary>
        /// Read from the "windows_id" key but exposed as AppId.
        /// </summary>
        [DataMember(Name = "windows_id")]
        public string AppId { get; set; }

        [DataMember(Name = "package_family_name")]
        public string PackageFamilyName { get; set; }
    }
}
