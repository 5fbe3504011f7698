using Lex.Db;

namespace Analytics.Data
{
    /// <summary>
    /// Opens the three SDK databases with their tables mapped: the page database holds the
    /// current session marker per user, the measurement database the session rows
    /// (Measurements) and their events (PageStats), and the user database the staged user
    /// attributes (Classification).
    /// </summary>
    public static class DatabaseFactory
    {
        public static DbInstance OpenPageDatabase()
        {
            var database = new DbInstance("garrinia-pages");
            database.Map<PageEntry>().Automap(entry => entry.Key);
            database.Initialize();
            return database;
        }

        public static DbInstance OpenMeasurementDatabase()
        {
            var database = new DbInstance("garrinia-sessions");
            // A session row: Name is its guid and Label the user id it belongs to.
            database.Map<Measurements>().Automap(session => session.Name)
                .WithIndex("UserId", session => session.Label);
            // An event row: Hits numbers the events in the order recorded, Title is the guid of
            // the session they belong to.
            database.Map<PageStats>().Automap(analyticsEvent => analyticsEvent.Hits, true)
                .WithIndex("Session", analyticsEvent => analyticsEvent.Title);
            database.Initialize();
            return database;
        }

        public static DbInstance OpenUserDatabase()
        {
            var database = new DbInstance("garrinia-user");
            // Category is the user id and Code the attribute key.
            database.Map<Classification>().Automap(attribute => attribute.Level, true)
                .WithIndex("UserId", attribute => attribute.Category)
                .WithIndex("UserProperty", attribute => attribute.Category, attribute => attribute.Code);
            database.Initialize();
            return database;
        }
    }
}
