/*
 * Stores string values under string keys in the application's isolated-storage settings, and
 * writes them to disk on every Put.
 */
using System;
using System.IO.IsolatedStorage;
using Analytics.Data;

namespace RenreNex.Phone.Animation
{
	internal class SettingsStore : IKeyValueStore
    {
        public void Put(string key, string value)
        {
            // A new key goes through Add, which throws on a duplicate key, so an existing key is
            // overwritten through the indexer.
            if (IsolatedStorageSettings.ApplicationSettings.Contains(key))
            {
                IsolatedStorageSettings.ApplicationSettings[key] = value;
            }
            else
            {
                IsolatedStorageSettings.ApplicationSettings.Add(key, value);
            }
            // Saving here keeps the value across restarts, but each Put costs a storage write.
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        public bool TryGet(string key, out string value)
        {
            // On a missing key this returns false and leaves value null.
            return IsolatedStorageSettings.ApplicationSettings.TryGetValue<string>(key, out value);
        }
    }
}
