using System;
using System.Collections.Generic;
using Analytics.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenreNex.PCL.Models.Incoming;

namespace RenreNex.PCL.Utilities
{
    /// <summary>
    /// Reads the slideup of a server reply. The enum fields carry the member names (e.g.
    /// "slide_from": "BOTTOM"); a missing field takes the first member, a missing duration the
    /// default. Slideups read with a session controller log their impression and click through it.
    /// </summary>
    public class SlideupConverter : JsonConverter
    {
        private readonly ISessionController garriniaManager;

        public SlideupConverter()
        {
        }

        public SlideupConverter(ISessionController garriniaManager)
        {
            this.garriniaManager = garriniaManager;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Slideup);
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            JObject json = JObject.Load(reader);
            string uri = (string)json["uri"];
            return new Slideup(
                (string)json["message"],
                json["extras"] == null ? new Dictionary<string, string>() : json["extras"].ToObject<Dictionary<string, string>>(),
                ReadEnum<SlideFrom>(json["slide_from"]),
                ReadEnum<ClickAction>(json["click_action"]),
                string.IsNullOrEmpty(uri) ? null : new Uri(uri, UriKind.RelativeOrAbsolute),
                ReadEnum<DismissType>(json["dismiss_type"]),
                (int?)json["duration"] ?? 0,
                (string)json["campaign_id"],
                (string)json["card_id"],
                garriniaManager);
        }

        private static T ReadEnum<T>(JToken token) where T : struct
        {
            return token == null ? default(T) : (T)Enum.Parse(typeof(T), (string)token);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
