// Replacement for the JsonFx 1.x JSON library (namespace JsonFx.Json): the reader, writer, settings, type
// converters and attributes that the game calls, handing the work on to Newtonsoft.Json. Untyped reads give
// Dictionary<string, object> for objects, object[] for arrays, long or double for numbers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using NJ = Newtonsoft.Json;

namespace JsonFx.Json
{
	/// <summary>Marks a field or property that is neither written nor read.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class JsonIgnoreAttribute : Attribute
	{
	}

	/// <summary>Converts a type to and from the dictionary that stands for it in JSON.</summary>
	public abstract class JsonConverter
	{
		public abstract bool CanConvert(Type objectType);
		public abstract Dictionary<string, object> WriteJson(Type type, object value);
		public abstract object ReadJson(Type type, Dictionary<string, object> value);
	}

	public class JsonReaderSettings
	{
		internal readonly List<JsonConverter> Converters = new List<JsonConverter>();

		public void AddTypeConverter(JsonConverter converter)
		{
			Converters.Add(converter);
		}
	}

	public class JsonReader
	{
		private readonly string input;
		private readonly JsonReaderSettings settings;

		public JsonReader(string input) : this(input, new JsonReaderSettings())
		{
		}

		public JsonReader(string input, JsonReaderSettings settings)
		{
			this.input = input;
			this.settings = settings ?? new JsonReaderSettings();
		}

		public T Deserialize<T>()
		{
			return (T)Deserialize(typeof(T));
		}

		public object Deserialize()
		{
			return Deserialize(typeof(object));
		}

		public object Deserialize(Type type)
		{
			JToken token = Parse(input);
			return token == null ? null : Json.ToObject(token, type, settings.Converters);
		}

		/// <summary>Fills the members of an existing object from the JSON object.</summary>
		public void PopulateObject(object target)
		{
			using (var reader = new StringReader(input))
			{
				Json.Serializer(settings.Converters).Populate(reader, target);
			}
		}

		public static T Deserialize<T>(string value)
		{
			return new JsonReader(value).Deserialize<T>();
		}

		public static object Deserialize(string value)
		{
			return new JsonReader(value).Deserialize();
		}

		public static object Deserialize(string value, Type type)
		{
			return new JsonReader(value).Deserialize(type);
		}

		/// <summary>Turns an untyped value (dictionary, array, number, string) into the given type.</summary>
		public static object CoerceType(Type targetType, object value)
		{
			if (value == null)
				return null;
			if (targetType.IsInstanceOfType(value))
				return value;
			var serializer = Json.Serializer(null);
			return Json.ToObject(JToken.FromObject(value, serializer), targetType, null);
		}

		public static T CoerceType<T>(object value)
		{
			return (T)CoerceType(typeof(T), value);
		}

		private static JToken Parse(string text)
		{
			using (var reader = new NJ.JsonTextReader(new StringReader(text)) { DateParseHandling = NJ.DateParseHandling.None })
			{
				return reader.Read() ? JToken.ReadFrom(reader) : null;
			}
		}
	}

	public class JsonWriter
	{
		private readonly TextWriter writer;

		public JsonWriter(TextWriter writer)
		{
			this.writer = writer;
		}

		public JsonWriter(StringBuilder builder) : this(new StringWriter(builder))
		{
		}

		public void Write(object value)
		{
			Json.Serializer(null).Serialize(writer, value);
			writer.Flush();
		}

		public static string Serialize(object value)
		{
			var builder = new StringBuilder();
			new JsonWriter(builder).Write(value);
			return builder.ToString();
		}
	}

	/// <summary>The Newtonsoft set-up shared by the reader and writer.</summary>
	internal static class Json
	{
		internal static NJ.JsonSerializer Serializer(IList<JsonConverter> converters)
		{
			var serializer = new NJ.JsonSerializer
			{
				ContractResolver = new IgnoreResolver(),
				ReferenceLoopHandling = NJ.ReferenceLoopHandling.Ignore,
				DateParseHandling = NJ.DateParseHandling.None,
			};
			serializer.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
			if (converters != null)
			{
				foreach (var converter in converters)
					serializer.Converters.Add(new ConverterAdapter(converter));
			}
			serializer.Converters.Add(new UntypedConverter());
			return serializer;
		}

		internal static object ToObject(JToken token, Type type, IList<JsonConverter> converters)
		{
			if (type == typeof(object))
				return Untyped(token);
			return token.ToObject(type, Serializer(converters));
		}

		/// <summary>JSON as plain objects: dictionaries, object arrays, long, double, bool, string, null.</summary>
		internal static object Untyped(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Untyped(p.Value));
				case JTokenType.Array:
					return token.Select(Untyped).ToArray();
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}

		/// <summary>Honours JsonIgnore; a property is read into through whatever setter it has, public or not, as JsonFx does.</summary>
		private sealed class IgnoreResolver : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, NJ.MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				if (member.IsDefined(typeof(JsonIgnoreAttribute), true))
					property.Ignored = true;
				if (member is PropertyInfo info && info.SetMethod != null)
					property.Writable = true;
				return property;
			}
		}

		/// <summary>Members typed as object are read as plain objects, as JsonFx reads them.</summary>
		private sealed class UntypedConverter : NJ.JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return objectType == typeof(object);
			}

			public override bool CanWrite
			{
				get { return false; }
			}

			public override object ReadJson(NJ.JsonReader reader, Type objectType, object existingValue, NJ.JsonSerializer serializer)
			{
				return Untyped(JToken.ReadFrom(reader));
			}

			public override void WriteJson(NJ.JsonWriter writer, object value, NJ.JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>Runs a JsonFx converter inside Newtonsoft: the value stands in JSON as the converter's dictionary.</summary>
		private sealed class ConverterAdapter : NJ.JsonConverter
		{
			private readonly JsonConverter converter;

			public ConverterAdapter(JsonConverter converter)
			{
				this.converter = converter;
			}

			public override bool CanConvert(Type objectType)
			{
				return converter.CanConvert(objectType);
			}

			public override object ReadJson(NJ.JsonReader reader, Type objectType, object existingValue, NJ.JsonSerializer serializer)
			{
				var token = JToken.ReadFrom(reader);
				return token.Type == JTokenType.Null ? null : converter.ReadJson(objectType, (Dictionary<string, object>)Untyped(token));
			}

			public override void WriteJson(NJ.JsonWriter writer, object value, NJ.JsonSerializer serializer)
			{
				serializer.Serialize(writer, converter.WriteJson(value.GetType(), value));
			}
		}
	}
}
