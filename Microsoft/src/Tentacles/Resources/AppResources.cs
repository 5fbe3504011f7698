namespace Tentacles.Resources
{
    /// <summary>
    /// The app's own strings (the phone project's resources). LanguageID is the device language the app's
    /// strings are written for; the game's language map turns it into the language to load.
    /// </summary>
    public static class AppResources
    {
        public static string LanguageID
        {
            get { return "en-US"; }
        }
    }
}
