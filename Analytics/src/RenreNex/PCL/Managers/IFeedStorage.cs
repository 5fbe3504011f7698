using Analytics.Data;

namespace RenreNex.PCL.Managers
{
    /// <summary>
    /// The stored sessions of each user, their events and the server's acks for them.
    /// </summary>
    public interface IFeedStorage
    {
        /// <summary>Starts or resumes the user's session.</summary>
        void StartOrResumeSession(UserId user);
        /// <summary>Pauses the current session; it ends if nothing resumes it in 5 seconds.</summary>
        void PauseSession(UserId user);
        /// <summary>Makes the user current, marking the session they have.</summary>
        void SetCurrentUser(UserId user);
        /// <summary>Ends the user's session.</summary>
        void EndSession(UserId user);
        /// <summary>Starts a new session for the user.</summary>
        void StartNewSession(UserId user);
        void RecordUserEvent(AnalyticsEvent analyticsEvent, UserId user);
        void SaveAcks(SessionAck[] acks, UserId user);
        SessionAck[] TakePendingAcks(UserId user);
        /// <summary>Puts back taken acks that could not be sent.</summary>
        void ReturnPendingAcks(SessionAck[] acks, UserId user);
        Session[] LoadSessions(UserId user);
    }
}
