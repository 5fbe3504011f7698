/*
 * Json.NET uses this converter only for BaseCard[]. It loads the feed array, picks each card's
 * class from CardTypes by its "type" string, and builds the card with the calling serializer so
 * the other registered converters still apply. Writing is refused.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenreNex.PCL.Models.Incoming.Cards;

namespace RenreNex.PCL.Utilities
{
    /// <summary>
    /// Reads the feed of a server reply into its card classes, chosen by each card's "type";
    /// cards of a type this version doesn't know are skipped.
    /// </summary>
    public class FeedConverter : JsonConverter
    {
        private static readonly Dictionary<string, Type> CardTypes = new Dictionary<string, Type>
        {
            { "banner", typeof(Banner) },
            { "captioned_image", typeof(CaptionedImage) },
            { "cross_promotion_small", typeof(CrossPromotionSmall) },
            { "short_news", typeof(ShortNews) },
            { "text_announcement", typeof(TextAnnouncement) }
        };

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(BaseCard[]);
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null feed stays null instead of becoming an empty array.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            var cards = new List<BaseCard>();
            // Each array element must be a JSON object, because the cast to JObject throws on any
            // other token.
            foreach (JObject json in JArray.Load(reader))
            {
                Type cardType;
                // A missing "type" becomes the empty string, which matches no entry. For example,
                // [{"type":"banner"},{"type":"poll"}] yields a single Banner.
                if (CardTypes.TryGetValue((string)json["type"] ?? string.Empty, out cardType))
                {
                    cards.Add((BaseCard)json.ToObject(cardType, serializer));
                }
            }
            return cards.ToArray();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
