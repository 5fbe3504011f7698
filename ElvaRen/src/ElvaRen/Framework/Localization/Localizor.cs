/*
 * Holds one process-wide localizer: the first use of Instance or Initialize loads the language
 * settings, maps each language name to its index, picks a language and loads its localizor asset
 * from Resources. After a SyncAllDone message, text overrides for the loaded language are applied
 * to that instance. LoadNewLanguage replaces the instance and broadcasts NewLanguageLoaded.
 * PreferredLanguage must be set before initialization to affect the first choice.
 */
using System;
using System.Collections.Generic;
using ElvaRen.Messages.DataSyncMessages;
using UnityEngine;

namespace ElvaRen.Framework.Localization
{
	public class Localizor
	{
		private static GameLocalizationSettings localizationSettings;
		private static LanguageID _loadedLanguage;
		private static ILocalizor _instance;
		private static bool initialized;
		/// <summary>
		/// Keys are language names from the settings and values are their array index, so GetLang
		/// and GetID invert each other; a repeated name makes Add throw inside Initialize.
		/// </summary>
		private static readonly Dictionary<string, LanguageID> languageMap = new Dictionary<string, LanguageID> ();
		private static object lockObj = new object ();

		public static LanguageID LoadedLanguage
		{
			get { return _loadedLanguage; }
		}

		public static ILocalizor Instance
		{
			get
			{
				if (_instance == null)
                {
                    // Initialize returns early once it has run, so if the asset cast gave null,
                    // this keeps returning null.
                    Initialize();
                }
				return _instance;
			}
		}

		public static string PreferredLanguage;

		public static void Initialize()
		{
			lock (lockObj)
			{
				if(initialized)
				{
					return;
				}
				
				localizationSettings = GameLocalizationSettings.Load();

				// Create Language map
				for (int i = 0; i < localizationSettings.Languages.Length; i++)
				{
					languageMap.Add(localizationSettings.Languages[i], new LanguageID(i));
				}

				// Set language!
				LanguageID lang = GetLanguageFromDevice();
				LoadLanguage(lang);

				MessageSystem.Register<SyncAllDone>(LanguageUpdatesLoaded);
				initialized = true;
			}
		}

		private static void LanguageUpdatesLoaded(SyncAllDone obj)
		{
			LoadUpdates(_loadedLanguage);
		}

		private static LanguageID GetLanguageFromDevice()
		{
			if (PreferredLanguage != null)
			{
				// An unmatched preference also ends up at the default LanguageID.
				return IDToLanguage(PreferredLanguage);
			}
			LanguageID lang = new LanguageID();
			return lang;
		}

		private static void LoadLanguage(LanguageID lang)
		{
			// The as cast yields null when the asset is missing or is not an ILocalizor.
			_instance = Resources.Load("Localization/GameLocalizor - " + lang.Lang) as ILocalizor;
			_loadedLanguage = lang;
		}

		private static void LoadUpdates(LanguageID lang)
		{
			LocalizationUpdates updates = Resources.Load("Localization/LocalizationUpdates") as LocalizationUpdates;

			string currentLang = lang.Lang;
			for (int i = 0; i < updates.Updates.Length; i++)
			{
				LanguageUpdate update = updates.Updates[i];
				if (update.Language == currentLang)
				{
					for (int j = 0; j < update.Updates.Length; j++)
					{
						GameLocalizor.StringEntry textUpdate = update.Updates[j];
						_instance.UpdateText(textUpdate.ElementID, textUpdate.Text);
					}
					// Only the first update block whose language name matches is applied.
					break;
				}
			}
		}

		public static void LoadNewLanguage(LanguageID id)
		{
			LoadLanguage(id);
			MessageSystem.Send(new LocalizationMessages.NewLanguageLoaded());
		}

		public static string GetLang(LanguageID id)
		{
			return localizationSettings.Languages[((int)id)];
		}

		public static LanguageID GetID(string lang)
		{
			return languageMap[lang];
		}

		public static LanguageID IDToLanguage(string id)
		{
			try
			{
				for (int i = 0; i < localizationSettings.LanguageMap.Length; i++)
				{
					// Matching is ordinal, so a code differing only in case misses and falls back
					// to the default.
					if (string.CompareOrdinal(localizationSettings.LanguageMap[i].deviceLanguage, id) == 0)
					{
						return new LanguageID(localizationSettings.LanguageMap[i].gameLanguage);
					}
				}

				Debug.LogError("Could not find correct language, defaulting...");
				return new LanguageID();
			}
			catch (Exception)
			{
				// Any failure in the lookup, such as settings not yet loaded, is rethrown as
				// FormatException.
				throw new FormatException(string.Format("Could not convert language id {0} to language enum.", id));
			}
		}
	}
}
