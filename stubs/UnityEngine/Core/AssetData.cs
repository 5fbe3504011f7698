// Stand-in for the Unity 4 engine: the serialized data of the assets under Resources. The game ships a data file
// for a path (Resources/<path>.json beside the program) holding the asset's serialized fields by name; a
// reference to another asset is written as that asset's Resources path, and "class" names the asset's class
// where the load asks for a base class (a plain Object, say).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class AssetData
    {
        static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            Converters = { new AssetReference() },
            MissingMemberHandling = MissingMemberHandling.Error,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        });

        /// <summary>The data shipped for the path, or null where there is none.</summary>
        internal static JObject Read(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : null;
        }

        /// <summary>The class the data names, where it is the asked one or derives from it; else the asked one.</summary>
        internal static Type ClassOf(JObject data, Type asked)
        {
            JToken name = data == null ? null : data["class"];
            Type named = name == null ? null : Cloner.FindType((string)name);
            return named != null && asked.IsAssignableFrom(named) ? named : asked;
        }

        internal static void Fill(object asset, JObject data)
        {
            data.Remove("class");
            using (JsonReader reader = data.CreateReader())
                Serializer.Populate(reader, asset);
        }

        /// <summary>The engine's rule: public fields and [SerializeField] ones, not [NonSerialized]; no properties.</summary>
        sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    if (typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly) continue;
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsInitOnly && Cloner.IsSerialized(field)) members.Add(field);
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        /// <summary>A reference to another asset: its Resources path.</summary>
        sealed class AssetReference : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override bool CanWrite { get { return false; } }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return reader.TokenType == JsonToken.Null ? null : Resources.Load((string)reader.Value, objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
        }
    }
}
