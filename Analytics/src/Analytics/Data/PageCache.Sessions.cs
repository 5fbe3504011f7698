using System;
using System.Linq;
using Lex.Db;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Analytics.Data
{
    /// <summary>
    /// Session rows and their events: each user's current session is a Measurements row keyed by
    /// the guid in pageKeys, its events PageStats rows filed under that guid.
    /// </summary>
    public partial class PageCache
    {
        /// <summary>
        /// Starts a new session for the user: a fresh guid becomes the user's page key and an open
        /// session row is stored with the start time and the current location.
        /// </summary>
        public void StartNewSession(UserId user)
        {
            lock (sessionLock)
            {
                LocationData location = locationSource.GetLastLocation() ?? new LocationData();
                Measurements session = new Measurements();
                session.Name = Guid.NewGuid().ToString();
                session.Label = user.Id;
                session.Amount = UnixClock.NowUnixSeconds();
                session.OptionalPrice = location.Latitude;
                session.OptionalDiscount = location.Longitude;
                session.OptionalWeight = location.Altitude;
                session.OptionalTotal = location.LlAccuracy;
                session.OptionalAmount = location.AltAccuracy;
                session.IsActive = true;
                measurementDatabase.Table<Measurements>().Save(session);
                pageKeys[user] = session.Name;
            }
        }

        /// <summary>
        /// Closes the user's current session row with the end time; a closed one stays as it was.
        /// </summary>
        private void CloseSessionRow(UserId user)
        {
            Measurements session = measurementDatabase.Table<Measurements>().LoadByKey<string>(pageKeys[user]);
            if (session != null && session.IsActive)
            {
                session.Discount = UnixClock.NowUnixSeconds();
                session.IsActive = false;
                measurementDatabase.Table<Measurements>().Save(session);
            }
        }

        /// <summary>
        /// Appends the event to the user's current session, starting one if the user has none open.
        /// </summary>
        public void RecordUserEvent(AnalyticsEvent analyticsEvent, UserId user)
        {
            lock (sessionLock)
            {
                Measurements session = pageKeys.ContainsKey(user) ? measurementDatabase.Table<Measurements>().LoadByKey<string>(pageKeys[user]) : null;
                if (session == null || !session.IsActive)
                {
                    this.StartNewSession(user);
                }
                PageStats row = new PageStats();
                row.Title = pageKeys[user];
                row.Locale = analyticsEvent.Name;
                row.Rating = analyticsEvent.Time;
                row.Description = JsonConvert.SerializeObject(analyticsEvent.Data);
                measurementDatabase.Table<PageStats>().Save(row);
            }
        }

        /// <summary>
        /// The server's acks: the events it counted are dropped from their session, a sealed
        /// session is dropped whole, and each ack is kept to be sent back with the next payload.
        /// </summary>
        public void SaveAcks(SessionAck[] acks, UserId user)
        {
            foreach (SessionAck ack in acks)
            {
                lock (sessionLock)
                {
                    var events = measurementDatabase.Table<PageStats>().IndexQuery<string>("Session").Key(ack.SessionId).ToList().OrderBy(row => row.Hits).ToList();
                    if (ack.Sealed)
                    {
                        measurementDatabase.Table<PageStats>().Delete(events);
                        measurementDatabase.Table<Measurements>().DeleteByKey<string>(ack.SessionId);
                    }
                    else
                    {
                        measurementDatabase.Table<PageStats>().Delete(events.Take(ack.EventCount));
                    }
                }
                AddAck(user, ack);
            }
        }

        private sealed partial class LoadState
        {
            public Session ToSession(Measurements row)
            {
                Session session = new Session();
                session.Guid = row.Name;
                session.StartTime = row.Amount;
                session.EndTime = row.Discount;
                session.Location = new LocationData
                {
                    Latitude = row.OptionalPrice,
                    Longitude = row.OptionalDiscount,
                    Altitude = row.OptionalWeight,
                    LlAccuracy = row.OptionalTotal,
                    AltAccuracy = row.OptionalAmount
                };
                session.Events = Database.Table<PageStats>().IndexQuery<string>("Session").Key(row.Name).ToList()
                    .OrderBy(stored => stored.Hits)
                    .Select(stored => new AnalyticsEvent { Name = stored.Locale, Time = stored.Rating, Data = JObject.Parse(stored.Description) })
                    .ToArray();
                session.CollapsedEvents = row.Count;
                return session;
            }
        }
    }
}
