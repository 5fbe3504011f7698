namespace ElvaRen.Framework.Localization
{
    /// <summary>
    /// The language lookups of ILocalizor; every table shares the ones of Localizor.
    /// </summary>
    public partial class GameLocalizor
    {
        public string GetLang(LanguageID id)
        {
            return Localizor.GetLang(id);
        }

        public LanguageID GetID(string lang)
        {
            return Localizor.GetID(lang);
        }

        public LanguageID IDToLanguage(string id)
        {
            return Localizor.IDToLanguage(id);
        }
    }
}
