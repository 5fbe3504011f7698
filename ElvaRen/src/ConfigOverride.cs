/*
 * Builds a settings object from TitleSpecificSettings.xml. Each Item's Key and Value go into a
 * dictionary, and keys of the form "Parent.Child" are grouped into a nested dictionary under
 * Parent. JsonFx then coerces the result into a ConfigOverride, and any exception along the way
 * returns null.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using Lift.Infrastructure;
using JsonFx.Json;

public class ConfigOverride
{
	public class VersionDB : Lift.Infrastructure.VersionDataBase
	{
		public void UpdateClientVersion()
		{
			BuildClientVersion();
		}
	}

	public bool KioskMode = false;
	public bool AllowDebugMenu = DebugManager.AllowDebugMenu;
	public bool UseOverrideVersionData = false;
	public bool DisableSyncItemsOnline = BuildVersionInfo.Get().DisableSyncItemsOnline;
  public string Environment = string.Empty;
  public ConfigOverride.VersionDB VersionData;

	public static ConfigOverride LoadTitleSpecificSettings()
	{
		try
		{
			var xml = System.Xml.Linq.XElement.Load("TitleSpecificSettings.xml");
			var items = from element in xml.Descendants("Item")
						select new KeyValuePair<String, String>(element.Element("Key").Value, element.Element("Value").Value);
			Dictionary<String, System.Object> settings = new Dictionary<String, System.Object>();
			foreach (var item in items)
			{
				int dotIndex = item.Key.IndexOf('.');
				// A dot at index 0 does not count, so ".x" stays a flat key. Later items with the
				// same key overwrite earlier ones.
				if (dotIndex > 0) // Parent sub-setting
				{
					// For the key "VersionData.Foo", parentKey is "VersionData" and subSettingKey
					// is "Foo".
					String parentKey = item.Key.Substring(0, dotIndex);
					String subSettingKey = item.Key.Substring(dotIndex+1);

					if (!settings.ContainsKey(parentKey))
					{
						settings.Add(parentKey, new Dictionary<String, String>());
					}

					(settings[parentKey] as Dictionary<String, String>)[subSettingKey] = item.Value;
				} else
				{
					settings[item.Key] = item.Value;
				}
			}

			return JsonReader.CoerceType<ConfigOverride>(settings);
		} catch {} // Doesn't matter in the client
		return null;
	}
}
