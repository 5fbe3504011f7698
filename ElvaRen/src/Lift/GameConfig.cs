using Lift;
using UnityEngine;
using JsonFx.Json;

namespace Lift
{
	/// <summary>
	/// General purpose, lightweight singleton config data store.  This is a singleton class for
	/// access through standalone game objects that are loaded dynamically at run time.  These
	/// objects would not be able to reference something statically else the code would blow up.
	/// So, anything that requires storing configured game data should really use this.
	/// 
	/// The Lift.KeyValueStorage provides hierarchical dictionary like services and exposes
	/// them as a simple interface for getting config data.  The config which is loaded can
	/// come from assets, mods, etc.  Again, this was designed to be as generic as possible so that
	/// any game can take advantage of dynamic name value config setup.  No special code
	/// is required.
	/// </summary>
	public class GameConfig : Lift.KeyValueStorage
	{
		/// <summary>
		/// Created on first access through Instance.
		/// </summary>
		private static GameConfig _instance = null;
		
		/// <summary>
		/// Private constructor keeps singleton from instantiating from inside or outside of class.
		/// </summary>
		private GameConfig()
		{
		}
		
		/// <summary>
		/// Returns the single instance for the singleton.
		/// </summary>
		public static GameConfig Instance
		{
			get
			{
				if (_instance == null)
					_instance = new GameConfig();
				return _instance;
			}
		}

		/// <summary>
		/// Lightweight lazy loading for caching.  This class does not require initialization from
		/// the Config service as it lazy loads actual values from the service.
		/// This avoids the need of preloading the configs before they are needed.
		/// </summary>
		public class LazyConfigValue<T>
		{
			private T _value;
			private string _configPath;
			
			/// <summary>
			/// The default is held in _value until the first Get, which then overwrites it with the
			/// config value.
			/// </summary>
			public LazyConfigValue(string configPath, T defaultValue)
			{
				_configPath = configPath;
				_value = defaultValue;
			}
			
			public T value
			{
				get
				{
					return Get();
				}
			}

			/// <summary>
			/// Returns the value from the config service, if it's set, otherwise returns default.
			/// </summary>
			public T Get()
			{
				// The store is read at most once. Clearing the path makes later calls return the
				// cached value, whether or not an instance existed.
				if (_configPath != null)
				{
					// Reads the field rather than Instance, so reading a value never creates the
					// singleton.
					var config = GameConfig._instance;
					if (config != null)
						config.Value<T>(_configPath, out _value, _value);
					
					_configPath = null;
				}
				return _value;
			}

			public static implicit operator T(LazyConfigValue<T> v)
		    {
		        return v.value;
		    }
		}
	}
}
