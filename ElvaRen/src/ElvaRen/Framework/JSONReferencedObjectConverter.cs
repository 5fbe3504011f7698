/*
 * Serializes references to ReferencedObject subclasses as a one-entry dictionary holding their
 * ReferenceID, and on reading resolves that ID back to the registered instance through the
 * StaticDataManager singleton.
 */
using JsonFx.Json;
using System.Collections.Generic;

namespace ElvaRen.Framework
{
	public class JSONReferencedObjectConverter : JsonConverter
	{
		public override bool CanConvert(System.Type objectType)
		{
			return objectType.IsSubclassOf(typeof(ReferencedObject));
		}

		public override Dictionary<string, object> WriteJson(System.Type type, object value)
		{
			ReferencedObject referencedObject = value as ReferencedObject;
			Dictionary<string, object> dictionary = new Dictionary<string, object>(1);
			if (referencedObject != null)
			{
				dictionary.Add("ReferenceID", referencedObject.ReferenceID);
			}
			else
			{
				// A null or non-ReferencedObject value is written as ID 0, which the manager never
				// registers.
				dictionary.Add("ReferenceID", 0);
			}
			return dictionary;
		}

		public override object ReadJson(System.Type type, Dictionary<string, object> value)
		{
			object referenceID;
			if (value.TryGetValue("ReferenceID", out referenceID))
			{
				// The boxed value must be a long for this unboxing cast to succeed.
				return StaticDataManager.Instance.GetObject<ReferencedObject>((long)referenceID);
			}
			return null;
		}
	}
}
