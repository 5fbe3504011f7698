using System;
using System.Threading.Tasks;
using System.Windows.Navigation;
using Analytics.Data;
using RenreNex.PCL;
using RenreNex.PCL.Managers;
using RenreNex.PCL.Results;
using RenreNex.Phone.Animation;
using RenreNex.Phone.Managers;

// ReSharper disable once CheckNamespace
namespace RenreNex.Phone
{
    /// <summary>
    /// This class is the core of the Renrenex library. You need to initialize it using your Garrinia API key to use the platform in your app.
    /// See the README for link to full documentation. It is a singleton and the instance can be obtained through the SharedInstance method.
    /// </summary>
    public sealed class Garrinia : IGarrinia
    {
        private static Garrinia _garrinia;
        private readonly UserManager _garriniaManager;
        private readonly UserProfile _garriniaUser;
        private readonly EventLogger _eventLogger;
        private readonly PhoneSlideupManager _slideupManager;
        private readonly PushManager _wpnsManager;

        /// <summary>
        /// Private constructor used for the singleton creation.
        /// </summary>
        private Garrinia()
        {
            // The platform context is shared by the slideup coordinator, push manager and session
            // starter, so all three see the same installed-file provider.
            var platformContext = new GarriniaConfigurationProvider(new InstalledFileStreamProvider());
            // One notification URI store is shared so the device info sent to the server carries
            // the URI the push manager stores.
            var notificationUriStore = new NotificationUriStore();
            var deviceInfoCollector = new DeviceInfoCollector(notificationUriStore);
            var networkStatusProvider = new NetworkStatusProvider();
            var eventTracker = new HttpTransport();
            var serviceLocator = new PageCache(new LocationTracker(), new TimerFactory());
            _slideupManager = new PhoneSlideupManager();
            // The same user storage goes to the user manager and the core manager, so a user
            // change through either is seen by both.
            var userStorage = new UserDataStore();
            _garriniaUser = new UserProfile(userStorage);

            var slideupCoordinator = new RequestDispatcher(platformContext, deviceInfoCollector, serviceLocator, networkStatusProvider,
                eventTracker, _garriniaUser, _slideupManager);
            _garriniaManager = new UserManager(slideupCoordinator, deviceInfoCollector, serviceLocator,
                new SettingsStore(), userStorage);

            _eventLogger = new EventLogger(_garriniaManager);

            // The coordinator and user manager need the core manager, which itself needs the
            // coordinator, so this link is made after all three exist.
            slideupCoordinator.ReplaceSlideupConverter(_garriniaManager);
            _garriniaUser.AttachUserData(_garriniaManager);

            _wpnsManager = new PushManager(platformContext, notificationUriStore, _garriniaManager);

            // Session start and push registration begin only after every manager is wired, since
            // both report failures through the core manager.
            var sessionStarter = new FeedSynchronizer(platformContext, networkStatusProvider, _garriniaManager, new TimerFactory());

            // No need to wait for the tasks to finish, because they run their own thread.
            sessionStarter.RefreshAsync().ContinueWith(t => _garriniaManager.HandleError(t.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted);
            // A faulted task would otherwise go unobserved; the continuation runs only on fault
            // and logs the inner exception, so construction never waits on or throws from these
            // tasks.
            _wpnsManager.RegisterNotificationChannelIfEnabled().ContinueWith(t => _garriniaManager.HandleError(t.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Returns the Garrinia singleton.
        /// </summary>
        public static IGarrinia SharedInstance
        {
            get
            {
                // Lazy creation with no lock: the first read builds the whole object graph and
                // starts the background tasks, and later reads return the same instance.
                if (_garrinia == null)
                    _garrinia = new Garrinia();
                return _garrinia;
            }
        }

        /// <summary>
        /// The current user.
        /// </summary>
        public IGarriniaUser GarriniaUser
        {
            get { return _garriniaUser; }
        }

        /// <summary>
        /// Used to track features.
        /// </summary>
        public IEventLogger EventLogger
        {
            get { return _eventLogger; }
        }

        /// <summary>
        /// Manager used to handle push notifications registration.
        /// </summary>
        public IPushManager PushManager
        {
            get { return _wpnsManager; }
        }
        
        public ISlideupManager SlideupManager
        {
            get { return _slideupManager; }
        }

        /// <summary>
        /// Setup a urimapper if you don't want to handle the uri received when clicking on a push notification yourself.
        /// </summary>
        public UriMapperBase UriMapper { get; set; }

        /// <summary>
        /// Opens an Garrinia session. The library must track session information in order to provide accurate information.
        /// We recommend you make this call wherever you call the standard OnActivated method under Windows 8.
        /// </summary>
        public bool OpenSession()
        {
            // Exceptions are logged and reported as false instead of being thrown into the app's
            // lifecycle handler.
            try
            {
                _garriniaManager.OpenSession();
                return true;
            }
            catch (Exception exception)
            {
                _garriniaManager.HandleError(exception);
                return false;
            }
        }

        /// <summary>
        /// Closes an Garrinia session. The library must track session information in order to provide accurate information.
        /// We recommend you make this call wherever you call the standard OnSuspending method under Windows 8.
        /// </summary>
        public bool CloseSession()
        {
            // As with opening, a failure is logged and returned as false so the app's suspend
            // handling keeps running.
            try
            {
                _garriniaManager.CloseSession();
                return true;
            }
            catch (Exception exception)
            {
                _garriniaManager.HandleError(exception);
                return false;
            }
        }

        /// <summary>
        /// Used to change the current running Garrinia user. This should be called when your App's current user changes.
        /// Example: application started with an anonymous user and the user logs in with a userId.
        /// </summary>
        /// <param name="userId"></param>
        public void ChangeUser(string userId)
        {
            // Unlike the other public calls this is not wrapped, so an exception from the core
            // manager reaches the caller.
            _garriniaManager.ChangeUser(userId);
        }

        /// <summary>
        /// Convenience method to submit feedback from your user back to Garrinia.
        /// </summary>
        /// <param name="replyToEmail">the email address ([user@]domain[.extension]) to which you want the feedback sent back to.</param>
        /// <param name="message"></param>
        /// <param name="isReportingABug">Specify true if reporting a bug with the service or with the feedback form.</param>
        /// <returns>If successful, SUCCESS, otherwise FAILURE or an ErrorType indicating what went wrong.</returns>
        public async Task<IResult> SubmitFeedback(string replyToEmail, string message, bool isReportingABug)
        {
            // Any exception, including one raised while awaiting, becomes a local failure result,
            // so callers never get a faulted task.
            try
            {
                return await _garriniaManager.SubmitFeedback(replyToEmail, message, isReportingABug);
            }
            catch (Exception exception)
            {
                _garriniaManager.HandleError(exception);
                return new LocalFailureResult("Something unexpected went wrong. Please contact Garrinia support for assistance.", ErrorType.LocalUnexpectedError);
            }
        }

        /// <summary>
        /// Requests the news feed. This method will return from the server in the background and fire the appropriate notification when finished.
        /// </summary>
        /// <returns>If successful, SUCCESS, otherwise FAILURE or an ErrorType indicating what went wrong.</returns>
        public async Task<IResult> RequestFeed()
        {
            try
            {
                return await _garriniaManager.RequestFeed();
            }
            catch (Exception exception)
            {
                _garriniaManager.HandleError(exception);
                return new LocalFailureResult("Something unexpected went wrong. Please contact Garrinia support for assistance.", ErrorType.LocalUnexpectedError);
            }
        }

        /// <summary>
        /// Requests in-app slideups; failures are handled the same way as the feed request.
        /// </summary>
        public async Task<IResult> RequestSlideup()
        {
            try
            {
                return await _garriniaManager.RequestSlideup();
            }
            catch (Exception exception)
            {
                _garriniaManager.HandleError(exception);
                return new LocalFailureResult("Something unexpected went wrong. Please contact Garrinia support for assistance.", ErrorType.LocalUnexpectedError);
            }
        }
        
        /// <summary>
        /// Flushes the current collected data and tries to send it to the server. This method will return from the server in the background and fire the appropriate notification when finished.
        /// </summary>
        /// <returns>If successful, SUCCESS, otherwise FAILURE or an ErrorType indicating what went wrong.</returns>
        public async Task<IResult> RequestDataFlush()
        {
            try
            {
                // A data flush requested by the app is sent as a triggered flush.
                return await _garriniaManager.SyncSession();
            }
            catch (Exception exception)
            {
                _garriniaManager.HandleError(exception);
                return new LocalFailureResult("Something unexpected went wrong. Please contact Garrinia support for assistance.", ErrorType.LocalUnexpectedError);
            }
        }
    }
}
