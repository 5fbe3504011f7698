/*
 * Stores the game's language list and the table mapping device language codes to game language
 * codes as a ScriptableObject, loaded from Resources, with a single English entry as the default.
 */
using UnityEngine;

namespace ElvaRen.Framework.Localization
{
	public class GameLocalizationSettings:ScriptableObject
	{
		const string basePath = "Localization/LocalizationSettings";
		
		public string[] Languages = new string[]{"enUS"};
		public LanguageMapping[] LanguageMap = new LanguageMapping[]{new LanguageMapping(){deviceLanguage = "en-US", gameLanguage = "enUS"}};
		
		
		public static GameLocalizationSettings Load()
		{
			var resource = Resources.Load(basePath, typeof(GameLocalizationSettings));
			GameLocalizationSettings result = resource as GameLocalizationSettings;
			// If nothing is found at the resource path, or the asset is another type, a fresh
			// instance holding only the default English entries is returned.
			if(result == null)
			{
				result = ScriptableObject.CreateInstance<GameLocalizationSettings>();
			}
			return result;
		}
	}

}
