/*
 * Tracks which user id the analytics session belongs to, loading it lazily from a key-value store
 * and saving it when it changes. Switching users ends the old feed-storage session, pushes the
 * outgoing user, stores the new id and starts a new session. Each lifecycle method updates feed
 * storage and then sends a filtered feed request for the current id. Reading or writing the id and
 * recording events all synchronize on one lock object.
 */
using System;
using System.Threading.Tasks;
using RenreNex.PCL.Managers;
using RenreNex.PCL.Results;

namespace Analytics.Data
{
    public partial class UserManager : ISessionController
    {
        private UserId sessionId;
        private readonly ICardRequestHandler requestHandler;
        private readonly ISdkInfo sdkInfo;
        private readonly IFeedStorage feedStorage;
        private readonly IKeyValueStore keyValueStore;
        private readonly IEventRepository eventRepository;
        /// <summary>
        /// Guards sessionId. The setter reads Session while already holding it, which works because
        /// C# monitor locks are reentrant.
        /// </summary>
        private readonly Object idLock = new Object();

        public UserManager(ICardRequestHandler requestHandler, ISdkInfo sdkInfo, IFeedStorage feedStorage, IKeyValueStore keyValueStore, IEventRepository eventRepository)
        {
            this.requestHandler = requestHandler;
            this.sdkInfo = sdkInfo;
            this.feedStorage = feedStorage;
            this.keyValueStore = keyValueStore;
            this.eventRepository = eventRepository;
        }

        public UserId Session
        {
            get
            {
                lock (idLock)
                {
                    // On first read this uses the saved id if one exists and an anonymous id
                    // otherwise. The result is cached until the setter replaces it.
                    if (sessionId == null)
                    {
                        string savedUserId;
                        var found = keyValueStore.TryGet("garrinia-user-id", out savedUserId);
                        sessionId = found ? UserId.CreateIdentified(savedUserId) : UserId.CreateAnonymous();
                    }

                    return sessionId;
                }
            }
            set
            {
                lock (idLock)
                {
                    if (Session.Equals(value))
                    {
                        // Do nothing if `value` is the same as the current user.
                    }
                    else
                    {
                        // This runs while sessionId still holds the outgoing user, so the old
                        // user's session is ended and pushed. OnResume then starts a session for
                        // the new id.
                        OnPause();
                        var task = PushUser(Session);
                        // The continuation runs without the lock, after the new id may already be
                        // stored; it moves anonymous attributes to the new value, not the pushed user.
                        task.ContinueWith((result) =>
                        {
                            if (result.Exception != null)
                            {
                                HandleError(result.Exception.InnerException);
                            }

                            if (result.Result.IsSuccessful)
                            {
                                eventRepository.MoveAnonymousAttributesTo(value);
                            }
                        });
                        keyValueStore.Put("garrinia-user-id", value.Value);
                        // The cached id is rebuilt with CreateIdentified from value.Value rather
                        // than by assigning value itself.
                        sessionId = UserId.CreateIdentified(value.Value);
                        OnResume();
                    }
                }
            }
        }

        public void SetUserId(string userId)
        {
            Session = UserId.CreateIdentified(userId);
        }

        public void ChangeUser(string userId)
        {
            Session = UserId.CreateIdentified(userId);
            // Unlike SetUserId, this also tells feed storage about the user once the switch has
            // finished.
            feedStorage.SetCurrentUser(Session);
        }

        public void OpenSession()
        {
            feedStorage.StartOrResumeSession(Session);
            // Both flags are true here, as in the other three lifecycle methods. RequestFeed and
            // RequestSlideup each set only one of them.
            requestHandler.ExecuteRequest(new FilteredFeedPayload(true, true), Session);
        }

        public void CloseSession()
        {
            feedStorage.PauseSession(Session);
            requestHandler.ExecuteRequest(new FilteredFeedPayload(true, true), Session);
        }

        public void OnResume()
        {
            feedStorage.StartNewSession(Session);
            requestHandler.ExecuteRequest(new FilteredFeedPayload(true, true), Session);
        }

        public void OnPause()
        {
            feedStorage.EndSession(Session);
            requestHandler.ExecuteRequest(new FilteredFeedPayload(true, true), Session);
        }

        public void RecordEvent(AnalyticsEvent analyticsEvent)
        {
            // Holding the lock keeps the id from changing between reading Session and recording
            // the event.
            lock (idLock)
            {
                feedStorage.RecordUserEvent(analyticsEvent, Session);
            }
        }

        /// <summary>
        /// Records the exception's message and stack trace as an interaction error event. Any
        /// exception thrown while recording is swallowed, so reporting an error never throws to the
        /// caller.
        /// </summary>
        public void HandleError(Exception ex)
        {
            try
            {
                RecordEvent(AnalyticsEvent.CreateInteractionErrorEvent(ex.Message + Environment.NewLine + ex.StackTrace));
            }
            catch (Exception) { }
        }

        public async Task<IResult> SyncSession()
        {
            // Sends the current user with a plain FeedPayload, the same request the setter makes
            // for the outgoing user.
            return await PushUser(Session);
        }

        public async Task<IResult> RequestFeed()
        {
            return await requestHandler.ExecuteRequest(new FilteredFeedPayload(true, false), Session);
        }

        public async Task<IResult> RequestSlideup()
        {
            return await requestHandler.ExecuteRequest(new FilteredFeedPayload(false, true), Session);
        }

        #region Private Methods

        private async Task<IResult> PushUser(UserId user)
        {
            return await requestHandler.ExecuteRequest(new FeedPayload(), user);
        }

        #endregion
    }
}
