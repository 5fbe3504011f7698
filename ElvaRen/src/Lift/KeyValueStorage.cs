using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;

using UnityEngine;

namespace Lift
{
	/// <summary>
	/// A key-value store that uses a json string formatted dictionary as a store.
	/// </summary>
	public class KeyValueStorage
	{
		public KeyValueStorage() { }
		protected internal KeyValueStorage(System.UIntPtr dummy) { }
		/// <summary>
		/// Dictionary of resource config items keyed by strings.  The value part can be any type: bool,
		/// number, string, array (dictionary), or { dictionary }.
		/// </summary>
		private IDictionary<string, object> configDictionary;

		/// <summary>
		/// Returns whether the config is loaded and valid.  Check the return value for many of the methods.
		/// </summary>
		public bool ConfigLoaded { get; private set; }

		/// <summary>
		/// Returns null for a null dictionary so callers can pass an "as" cast result straight in.
		/// </summary>
		protected string MakeJson(Dictionary<string, object> dictionary)
		{
			if (dictionary == null)
				return null;

			return JsonWriter.Serialize(dictionary);
		}
		
		/// <summary>
		/// A null path serializes the whole store. A path that ends on a leaf, or is missing,
		/// yields null, because only a nested object survives the cast.
		/// </summary>
		public string MakeJson(string path)
		{
			object item = (path == null) ? (object) configDictionary : ValueObject(path);
			return MakeJson(item as Dictionary<string, object>);
		}

		/// <summary>
		/// Returns the object specified by the path, basically "x.y.z" where x is a key name
		/// in configDictionary and y is the name in x (string) and z is the name in y (string)
		/// and so forth.
		/// </summary>
		/// <param name="path">String path to the value object delimited by '.'</param>
		/// <param name="defaultValue">Default value to return if path is not found, or
		/// anything goes wrong.</param>
		/// <returns>Value if path is valid</returns>
		protected object ValueObject(string path, object defaultValue = null)
		{
			// Nothing is loaded yet, so every lookup falls back to the default.
			if (configDictionary == null)
				return defaultValue;

			// For example, "game.ai.level" becomes three keys that are looked up one level at a
			// time. An empty path becomes a single empty key.
			string[] keys = path.Split('.');
			var currentDict = configDictionary;

			object item;
			for (int i = 0; i < keys.Length; i++)
			{
				// A missing key at any level ends the walk with the default.
				if (!currentDict.TryGetValue(keys[i], out item))
					return defaultValue;

				// The last key may name either a leaf or a whole nested object.
				if (i == keys.Length - 1)
					return item;
				
				// Only an exact Dictionary<string, object> is descended into. Other IDictionary
				// types, or a leaf in the middle of the path, end the walk with the default.
				if (item.GetType() == typeof(Dictionary<string, object>))
					currentDict = item as IDictionary<string, object>;
				else
					return defaultValue;
			}

			return defaultValue;
		}

		/// <summary>
		/// Returns a value from the configDictionary using a string path 'key1.key2...',
		/// and casts it to a type paramter T.
		/// If either it fails to cast, or any key on the path is invalid, a specified defaultValue
		/// is returned in the result parameter.
		/// 
		/// Example:
		/// working with this json
		/// 
		/// { "game": {
		///     "ai": {
		///         "debug_paint": {
		///             "level": 3
		///         }
		///     }
		/// }
		/// 
		/// and storing that into the configDictionary.
		/// 
		/// You would access that int as game.ai.debug_paint.level.
		/// 
		/// int result;
		/// int defaultResult = 5;
		/// Value("game.ai.debug_paint.level", out result, defaultResult);
		/// 
		/// If there was anything wrong with the path, or an invalid conversion, result
		/// would have the defaultResult value.
		/// </summary>
		/// <param name="path">String path to the value object delimited by '.'</param>
		/// <param name="result">Resultant value</param>
		/// <param name="defaultValue">Default value to return if path is not found,
		/// or anything goes wrong.</param>
		public void Value<T>(string path, out T result, T defaultValue = default(T))
		{
			object item = ValueObject(path);
	
			// A missing path and a key stored as null both give the default.
			if (item == null)
			{
				result = defaultValue;
				return;
			}

			// ChangeType lets a stored number be read as another numeric type, such as int as
			// float. Bad formats, overflow and invalid casts all fall to the default.
			try
			{
				var conversion = Convert.ChangeType(item, typeof(T));
				result = (T) conversion;
			}
			catch (SystemException)
			{
				// if there was anything wrong with the conversion, return the default.
				result = defaultValue;
				return;
			}
		}

		/// <summary>
		/// Returns an enumerable object containing the collection of specified type.
		/// If this function fails for any reason, the enumerable is empty.
		/// </summary>
		public IEnumerable<T> Array<T>(string path)
		{
			object item = ValueObject(path);
			// Succeeds only if the stored value is already an array of exactly T. Anything else
			// gives an empty array, never null.
			T[] result = (item != null) ? (item as T[]) : new T[]{};
			result = result ?? new T[]{};
			return result;
		}

		/// <summary>
		/// Parses the pseudo json string into a new dictionary.
		/// </summary>
		/// <param name="json">Json text to parse.</param>
		/// <returns>The dictionary, or null if unable to parse the json.</returns>
		private IDictionary<string, object> LoadJsonDictionary(string json)
		{
			IDictionary<string, object> newConfigDictionary = null;
			// Any parse failure is swallowed and reported as a null dictionary.
			try
			{
  				JsonReader reader = new JsonReader(json, new JsonReaderSettings());
				newConfigDictionary = reader.Deserialize<Dictionary<string, object>>();
			}
			catch (SystemException) {}
			
			return newConfigDictionary;
		}

		/// <summary>
		/// Loads the pseudo json string into the dictionary.  The function returns true if
		/// the dictionary was loaded successfully.  This initializes the dictionary, so all previous
		/// json is lost.
		/// </summary>
		public bool LoadJson(string json)
		{
			// Cleared first so the flag is false if the parse fails.
			ConfigLoaded = false;
			configDictionary = LoadJsonDictionary(json);
			ConfigLoaded = (configDictionary != null);
			
			return ConfigLoaded;
		}

		/// <summary>
		/// Load a game config from a config file. These should be specified in the game's configuration
		/// files.
		/// </summary>
		/// <param name="filename">Resource path and name of the text asset. e.g. Config/bot_config</param>
		public bool LoadConfigAsset(string filename)
		{
			TextAsset asset;
			try {
				// The filename is relative to a Resources folder and has no extension. A load
				// error reports false instead of throwing.
				asset = Resources.Load(filename, typeof(TextAsset)) as TextAsset;
			} catch (Exception) {
				return false;
			}
			if (asset == null)
				return false;
			return LoadJson(asset.text);
		}

		/// <summary>
		/// Returns true if the object is a member key-value pair dictionary.
		/// </summary>
		private bool IsObject(object item)
		{
			return (item.GetType() == typeof(Dictionary<string, object>));
		}

		/// <summary>
		/// Return IDictionary if item is one.
		/// </summary>
		private IDictionary<string, object> AsObject(object item)
		{
			return item as IDictionary<string, object>;
		}

		/// <summary>
		/// Recursively insert key-value pairs from source into the target.  How a key collision
		/// is handled depends on the mode; with FailOnReplace a collision on a leaf makes it fail.
		/// </summary>
		/// <returns>True if success, false otherwise.</returns>
		private bool Insert(IDictionary<string, object> target, IDictionary<string, object> source,
		                    KeyValueStorageInsertMode mode)
		{
			// Collisions do not stop the loop. Keys after a failed one are still merged, so a
			// false result can follow a partial merge.
			bool success = true;
			foreach (KeyValuePair<string, object> pair in source)
			{
				if (target.ContainsKey(pair.Key))
				{
					switch (mode)
					{
					// Nested objects on both sides are merged recursively. Any other collision
					// keeps the target value and marks failure.
					case KeyValueStorageInsertMode.FailOnReplace:
						if (IsObject(pair.Value) && IsObject(target[pair.Key]))
							success &= Insert(AsObject(target[pair.Key]), AsObject(pair.Value), mode);
						else
							success = false;
						break;
					// A target leaf is always overwritten, even by an object. A target object
					// takes only an object, merged recursively. A leaf replacing an object fails.
					case KeyValueStorageInsertMode.ReplaceLeaf:
						if (!IsObject(target[pair.Key]))
							target[pair.Key] = pair.Value;
						else if (IsObject(pair.Value) && IsObject(target[pair.Key]))
							success &= Insert(AsObject(target[pair.Key]), AsObject(pair.Value), mode);
						else
							success = false;
						break;
					// Overwrites the whole subtree with no merge.
					case KeyValueStorageInsertMode.ReplaceAll:
						target[pair.Key] = pair.Value;
						break;
					}
				}
				else
					target.Add(pair);
			}
			return success;
		}

		/// <summary>
		/// Insert a json into the current dictionary.  If this is the initial insert, use this
		/// json as the dictionary.  Returns false if insert fails (if the json is badly formatted,
		/// or whatever.
		/// 
		/// For now, a failure to insert leaves the dictionary in a non-determinate state.
		/// </summary>
		public bool InsertJson(string json, KeyValueStorageInsertMode insertMode =
		                       KeyValueStorageInsertMode.FailOnReplace)
		{
			bool success = false;
			// The first insert adopts the parsed dictionary as is. After that, invalid json leaves
			// the store unchanged and returns false.
			if (configDictionary == null)
			{
				configDictionary = LoadJsonDictionary(json);
				ConfigLoaded = success = (configDictionary != null);
			}
			else
			{
				var newDictionary = LoadJsonDictionary(json);
				if (newDictionary != null)
					success = Insert(configDictionary, newDictionary, insertMode);
			}
			return success;
		}

		/// <summary>
		/// Clear the store.
		/// </summary>
		public void Clear()
		{
			ConfigLoaded = false;
			configDictionary = null;
		}

		/// <summary>
		/// Write the dictionary as json into a buffer (warning: may be long for large dictionaries
		/// that are tons of nested dictionaries).
		/// </summary>
		public void Dump()
		{
			StringBuilder sb = new StringBuilder(1024 * 50);
			JsonWriter writer = new JsonWriter(sb);
			writer.Write(configDictionary);
		}
	}
}
