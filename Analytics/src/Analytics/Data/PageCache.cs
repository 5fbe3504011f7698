/*
 * Keeps one page session per user across short pauses: pageKeys gives each user's PageEntry row,
 * whose timestamp marks the session start or the last pause. A resume continues the session if the
 * row exists and either no pause is active or the pause began under 5 seconds ago; otherwise the
 * session is ended and started again. A pause stamps the row and arms a 5-second timer that ends
 * the session unless a resume comes first. Acks wait in memory per user and session id until
 * taken.
 */
using System.Collections.Generic;
using System.Linq;
using Lex.Db;
using RenreNex.PCL.Managers;

namespace Analytics.Data
{
    public partial class PageCache : IFeedStorage
    {
        private readonly object sessionLock = new object();
        private readonly object ackLock = new object();
        private DbInstance PageDatabase => pageDatabase ?? (pageDatabase = DatabaseFactory.OpenPageDatabase());
        private readonly DbInstance measurementDatabase;
        private readonly IRequestRunner locationSource;
        private readonly IProgressReporter sessionTimer;
        private DbInstance pageDatabase;
        /// <summary>
        /// Maps each user to the key of their PageEntry row; StartNewSession must add an entry
        /// here, because the code after it reads pageKeys[user] directly.
        /// </summary>
        private readonly Dictionary<UserId, string> pageKeys = new Dictionary<UserId, string>();
        private readonly Dictionary<UserId, Dictionary<string, SessionAck>> pendingAcks = new Dictionary<UserId, Dictionary<string, SessionAck>>();
        /// <summary>
        /// Set by PauseSession and cleared when a session resumes or the timeout fires.
        /// </summary>
        private bool isPaused;
        private UserId currentUser;

        public PageCache(IRequestRunner locationSource, ITimerFactory timerFactory)
        {
            measurementDatabase = DatabaseFactory.OpenMeasurementDatabase();
            this.locationSource = locationSource;
            // Created with -1 due time and period, the same values later passed to Change to stop
            // it.
            sessionTimer = timerFactory.CreateTimer(OnSessionTimeout, -1, -1);
        }

        ~PageCache()
        {
            measurementDatabase?.Dispose();
        }

        public void StartOrResumeSession(UserId user)
        {
            bool startNew = true;
            if (pageKeys.ContainsKey(user))
            {
                PageEntry entry = PageDatabase.Table<PageEntry>().LoadByKey<string>(pageKeys[user]);
                // Example: with a pause stamp of 100.0, a resume at 103.2 gives 3.2 < 5 and
                // continues the session, while a resume at 106.0 ends it. When no pause is active,
                // any existing row resumes.
                if (entry != null && (!isPaused || UnixClock.NowUnixSeconds() - entry.Timestamp < 5d))
                {
                    startNew = false;
                    // Stops a pending pause timeout so that it cannot end the resumed session.
                    sessionTimer.Change(-1, -1);
                    isPaused = false;
                    currentUser = user;
                }
                else
                {
                    EndSession(user);
                    PageDatabase.Table<PageEntry>().DeleteByKey<string>(pageKeys[user]);
                }
            }
            if (startNew)
            {
                this.StartNewSession(user);
                PageEntry created = new PageEntry();
                created.Key = pageKeys[user];
                created.Timestamp = UnixClock.NowUnixSeconds();
                PageDatabase.Table<PageEntry>().Save(created);
                currentUser = user;
            }
        }

        /// <summary>
        /// Pausing stamps the current entry with the pause time; the 5-second check in
        /// StartOrResumeSession measures from this stamp.
        /// </summary>
        public void PauseSession(UserId user)
        {
            // Works on currentUser; the user argument is not read.
            if (pageKeys.ContainsKey(currentUser))
            {
                PageEntry entry = PageDatabase.Table<PageEntry>().LoadByKey<string>(pageKeys[currentUser]);
                if (entry != null)
                {
                    entry.Timestamp = UnixClock.NowUnixSeconds();
                    PageDatabase.Table<PageEntry>().Save(entry);
                }
            }
            // Fires after 5000 ms and then every 5000 ms until OnSessionTimeout or a resume stops
            // it.
            sessionTimer.Change(5000, 5000);
            isPaused = true;
        }

        public void SetCurrentUser(UserId user)
        {
            PageEntry entry = new PageEntry();
            // Switches currentUser and saves a fresh row under that user's existing key; the
            // indexer throws if the user has no key.
            entry.Key = pageKeys[currentUser = user];
            entry.Timestamp = UnixClock.NowUnixSeconds();
            PageDatabase.Table<PageEntry>().Save(entry);
        }

        private void OnSessionTimeout(object state)
        {
            EndSession(currentUser);
            if (pageKeys.ContainsKey(currentUser))
            {
                PageDatabase.Table<PageEntry>().DeleteByKey<string>(pageKeys[currentUser]);
            }
            sessionTimer.Change(-1, -1);
            isPaused = false;
        }

        public void EndSession(UserId user)
        {
            lock (sessionLock)
            {
                // Makes sure the user has a key before the row is closed.
                if (!pageKeys.ContainsKey(user))
                {
                    this.StartNewSession(user);
                }
                CloseSessionRow(user);
            }
        }

        public SessionAck[] TakePendingAcks(UserId user)
        {
            lock (ackLock)
            {
                if (!pendingAcks.ContainsKey(user))
                    return new SessionAck[0];
                // Hands back every ack for the user and drops them, so a second call returns an
                // empty array until more acks are added.
                SessionAck[] acks = pendingAcks[user].Values.ToArray();
                pendingAcks.Remove(user);
                return acks;
            }
        }

        /// <summary>
        /// Puts acks that could not be sent back among the pending ones; an ack taken since for
        /// the same session is kept.
        /// </summary>
        public void ReturnPendingAcks(SessionAck[] acks, UserId user)
        {
            lock (ackLock)
            {
                foreach (SessionAck ack in acks)
                {
                    // Example: if session s1 got a new ack after the take, the returned s1 ack is
                    // dropped and the newer one stays.
                    if (!pendingAcks.ContainsKey(user) || !pendingAcks[user].ContainsKey(ack.SessionId))
                        AddAck(user, ack);
                }
            }
        }

        public Session[] LoadSessions(UserId user)
        {
            lock (sessionLock)
            {
                LoadState state = new LoadState();
                state.Database = measurementDatabase;
                // LoadState carries the database into ToSession, which turns each Measurements row
                // found through the UserId index into a Session.
                return state.Database.Table<Measurements>().IndexQuery<string>("UserId").Key(user.Id).ToList().Select(state.ToSession).ToArray();
            }
        }

        private void AddAck(UserId user, SessionAck ack)
        {
            lock (ackLock)
            {
                if (!pendingAcks.ContainsKey(user))
                {
                    pendingAcks[user] = new Dictionary<string, SessionAck>();
                }
                // A second ack for the same session id replaces the first; taking ackLock again
                // here is allowed because C# locks are reentrant on the same thread.
                pendingAcks[user][ack.SessionId] = ack;
            }
        }

        private sealed partial class LoadState
        {
            public DbInstance Database;
        }
    }
}
