/*
 * Manages a Windows Phone push notification channel according to a stored toast opt-in flag, and
 * turns channel traffic and page navigation into events and reports. Setting ToastOptInStatus
 * saves the flag, then either registers a channel found or created under the client id from
 * IUserDataProvider, or closes it and clears the URI in NotificationUriStore.
 * SubscribeToChannelEvents wires the channel so URI changes land in the store and raw or toast
 * pushes are raised through OnRawPushReceived and OnToastPushReceived. NavigationEvent reads a
 * campaign id from a page URI's query string, and caught failures go to the ISessionController.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading.Tasks;
using RenreNex.Phone.Managers;
using RenreNex.Phone.Managers.PushArgs;
using Microsoft.Phone.Notification;
using System.Windows.Navigation;
using x;
using Analytics.Data;

namespace RenreNex.Phone.Animation
{
    /// <summary>
    /// Phone specific implementation of IPushManager.
    /// </summary>
    public class PushManager : IPushManager
    {
		#region Fields and Constructors

		private const string ToastEnabledSettingsKey = "garrinia-toast-enabled";
        /// <summary>
        /// Query-string key that NavigationEvent looks for in a navigated page URI.
        /// </summary>
        private const string CampaignIdKey = "_ab_pn_cid";
        public event EventHandler<RawPushReceivedEventArgs> RawPushReceivedEvent;
        public event EventHandler<ToastPushReceivedEventArgs> ToastPushReceivedEvent;
        private readonly IUserDataProvider _platformContext;
        private readonly NotificationUriStore _notificationUriStore;
        private readonly ISessionController _errorReporter;
        /// <summary>
        /// Set by RegisterNotificationChannelIfEnabled and reset to null by
        /// UnregisterNotificationChannel; SubscribeToChannelEvents and the URI-updated handler act
        /// on whatever it holds.
        /// </summary>
        private HttpNotificationChannel _httpNotificationChannel;

        public PushManager(IUserDataProvider platformContext, NotificationUriStore notificationUriStore, ISessionController errorReporter)
        {
            _platformContext = platformContext;
            _notificationUriStore = notificationUriStore;
            _errorReporter = errorReporter;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Used to enable/disable push notifications. If a value is not set this method will return false.
        /// </summary>
        public bool? ToastOptInStatus
        {
            get
            {
                bool? value;
                // A missing key and a stored null both yield false, so the getter never returns
                // null; storing null through the setter reads back as false.
                if (IsolatedStorageSettings.ApplicationSettings.TryGetValue(ToastEnabledSettingsKey, out value))
                {
                    return value ?? false;
                }

                return false;
            }
            set
            {
                if (IsolatedStorageSettings.ApplicationSettings.Contains(ToastEnabledSettingsKey))
                    IsolatedStorageSettings.ApplicationSettings[ToastEnabledSettingsKey] = value;
                else
                    IsolatedStorageSettings.ApplicationSettings.Add(ToastEnabledSettingsKey, value);

                // The flag is written before registering, so RegisterNotificationChannelIfEnabled,
                // which checks ToastOptInStatus, sees the new value.
                IsolatedStorageSettings.ApplicationSettings.Save();

                if (value.HasValue && value.Value)
                {
                    // The task is not awaited; the continuation runs only on failure and reports
                    // the first inner exception of the task's AggregateException.
                    RegisterNotificationChannelIfEnabled().ContinueWith(task => _errorReporter.qm(task.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted);
                }
                else
                {
                    // Both false and null take this branch, so clearing the flag also closes the
                    // channel and clears the stored URI.
                    UnregisterNotificationChannel().ContinueWith(task => _errorReporter.qm(task.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted);
                }
            }
        }

        public async Task RegisterNotificationChannelIfEnabled()
        {
            // Returns without error when opted out; an empty value from either awaited call below
            // also ends registration silently.
            if (!ToastOptInStatus.HasValue || !ToastOptInStatus.Value)
                return;

            var clientId = await _platformContext.h();
            var notificationUri = await _platformContext.qn();

            if (string.IsNullOrEmpty(clientId))
                return;

            if (string.IsNullOrEmpty(notificationUri))
                return;

            // The client id serves as the channel name, so an existing channel with that name is
            // reused rather than opening a second one.
            _httpNotificationChannel = HttpNotificationChannel.Find(clientId);
            if (_httpNotificationChannel == null)
            {
                _httpNotificationChannel = new HttpNotificationChannel(clientId, notificationUri);
                // Handlers are attached before Open so the URI-updated event that follows opening
                // is handled and the new URI reaches the store.
                SubscribeToChannelEvents();
                _httpNotificationChannel.Open();
                _httpNotificationChannel.BindToShellToast();
                _httpNotificationChannel.BindToShellTile();
            }
            else
            {
                // A found channel already has a URI, so it is copied into the store here instead
                // of waiting for an update event.
                _notificationUriStore.NotificationUri = _httpNotificationChannel.ChannelUri.ToString();
                SubscribeToChannelEvents();
            }
        }

        private async Task UnregisterNotificationChannel()
        {
            // A held channel is closed directly; otherwise the channel is looked up by the client
            // id so one this instance does not hold can still be closed.
            if (_httpNotificationChannel != null)
            {
                _httpNotificationChannel.Close();
                _httpNotificationChannel = null;
            }
            else
            {
                var clientId = await _platformContext.h();
                var notificationUri = await _platformContext.qn();

                if (!string.IsNullOrEmpty(clientId) && !string.IsNullOrEmpty(notificationUri))
                {
                    var httpNotificationChannel = HttpNotificationChannel.Find(clientId);
                    if (httpNotificationChannel != null)
                        httpNotificationChannel.Close();
                }
            }

            // The stored URI is cleared on every path, even when no channel was found.
            _notificationUriStore.ClearNotificationUri();
        }

        /// <summary>
        /// Navigation event listener. Use this to parse notifications so Garrinia
        /// can handle push clicks and deeplinks.
        /// </summary>
        public void NavigationEvent(object sender, NavigationEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(e.Uri.OriginalString))
                {
                    // Only a URI with exactly one '?' is examined; for
                    // "/Page.xaml?_ab_pn_cid=42&x=1" the tokens are "_ab_pn_cid=42" and "x=1", and
                    // cidValue becomes "42".
                    string[] uriElements = e.Uri.OriginalString.Split('?');
                    if (uriElements.Length == 2)
                    {
                        string queryTokens = uriElements[1];
                        // The first token whose part before '=' equals the key wins; a token that
                        // is the bare key with no '=' throws on index 1, which the catch below
                        // reports.
                        string cidValue = queryTokens
                            .Split('&')
                            .Where(s => s.Split('=')[0] == CampaignIdKey)
                            .Select(s => s.Split('=')[1])
                            .FirstOrDefault();

                        // With no campaign token, or an empty value, nothing is reported.
                        if (!string.IsNullOrEmpty(cidValue))
                        {
                            _errorReporter.qu(UrlHelper.qy(cidValue));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _errorReporter.qm(ex);
            }
        }

        public void OnRawPushReceived(RawPushReceivedEventArgs args)
        {
            try
            {
                // Copying the delegate to a local means a handler removed between the null check
                // and the call cannot cause a null invocation; exceptions from subscribers are
                // reported, not propagated.
                var rawPush = RawPushReceivedEvent;
                if (rawPush != null)
                    rawPush(this, args);
            }
            catch (Exception e)
            {
                _errorReporter.qm(e);
            }
        }

        public void OnToastPushReceived(ToastPushReceivedEventArgs args)
        {
            try
            {
                var toastPush = ToastPushReceivedEvent;
                if (toastPush != null)
                    toastPush(this, args);
            }
            catch (Exception e)
            {
                _errorReporter.qm(e);
            }
        }

        #endregion
        #region Private Methods

        private void SubscribeToChannelEvents()
        {
            if (_httpNotificationChannel != null)
            {
                // Handlers are removed before being added, so a call that finds the same channel
                // object does not subscribe twice.
                _httpNotificationChannel.ChannelUriUpdated -= HttpNotificationChannel_ChannelUriUpdated;
                _httpNotificationChannel.ErrorOccurred -= HttpNotificationChannel_ErrorOccurred;
                _httpNotificationChannel.HttpNotificationReceived -= HandleRawPushReceived;
                _httpNotificationChannel.ShellToastNotificationReceived -= HandleShellToastNotificationReceived;
                _httpNotificationChannel.ChannelUriUpdated += HttpNotificationChannel_ChannelUriUpdated;
                _httpNotificationChannel.ErrorOccurred += HttpNotificationChannel_ErrorOccurred;
                _httpNotificationChannel.HttpNotificationReceived += HandleRawPushReceived;
                _httpNotificationChannel.ShellToastNotificationReceived += HandleShellToastNotificationReceived;
            }
        }

        private void HttpNotificationChannel_ChannelUriUpdated(object sender, NotificationChannelUriEventArgs e)
        {
            // Takes the URI from the held channel rather than from the event arguments.
            _notificationUriStore.NotificationUri = _httpNotificationChannel.ChannelUri.ToString();
        }

        private void HttpNotificationChannel_ErrorOccurred(object sender, NotificationChannelErrorEventArgs e)
        {
        }

        private void HandleRawPushReceived(object sender, HttpNotificationEventArgs e)
        {
            // Wraps the channel's notification in the manager's own event args and raises it
            // through OnRawPushReceived, where subscriber failures are caught.
            OnRawPushReceived(new RawPushReceivedEventArgs { Notification = e.Notification });
        }

        private void HandleShellToastNotificationReceived(object sender, NotificationEventArgs e)
        {
            OnToastPushReceived(new ToastPushReceivedEventArgs { ToastCollection = e.Collection });
        }
        #endregion
    }
}
