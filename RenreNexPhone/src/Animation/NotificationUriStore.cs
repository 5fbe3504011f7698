/*
 * Keeps one string, the notification URI, under a fixed key. The property reads and writes it
 * through a SettingsStore, while ClearNotificationUri removes that key from the application's
 * isolated storage settings directly.
 */
using System;
using System.IO.IsolatedStorage;

namespace RenreNex.Phone.Animation
{
    public class NotificationUriStore
    {
        private const string NotificationUriKey = "garrinia-notification-uri";

        SettingsStore _storage;

        public NotificationUriStore()
        {
            _storage = new SettingsStore();
        }

        public void ClearNotificationUri()
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains(NotificationUriKey))
                IsolatedStorageSettings.ApplicationSettings.Remove(NotificationUriKey);
        }

        public string NotificationUri
        {
            get
            {
                string result;
                // The bool returned by TryGet is discarded, so callers get whatever TryGet left in
                // result.
                this._storage.TryGet(NotificationUriKey, out result);
                return result;
            }
            set
            {
                this._storage.Put(NotificationUriKey, value);
            }
        }
    }
}
