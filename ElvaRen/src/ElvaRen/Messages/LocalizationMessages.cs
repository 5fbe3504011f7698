namespace ElvaRen.Framework.Localization
{
	public struct LocalizationMessages
	{
		/// <summary>
		/// Sent by Localizor once a language is loaded, so localized widgets refresh their text.
		/// </summary>
		public struct NewLanguageLoaded : Message
		{
		}
	}
}
