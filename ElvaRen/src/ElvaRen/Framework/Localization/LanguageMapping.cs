/*
 * A serializable pair that links one device language code to one game language code.
 */
using System;

namespace ElvaRen.Framework.Localization
{
	[Serializable]
	public class LanguageMapping
	{
		public string deviceLanguage;
		public string gameLanguage;		
	}
}
