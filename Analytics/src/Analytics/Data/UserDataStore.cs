/*
 * Keeps user attribute records in the user database and turns them into user records for sending.
 * Every method locks syncRoot, and nested calls take it again on the same thread, which C# allows.
 * Saving first deletes any rows with the same category and code. Removal after sending deletes
 * only rows whose code and value still match what was sent.
 */
using System.Collections.Generic;
using System.Linq;
using Lex.Db;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Analytics.Data
{
    public class UserDataStore : IEventRepository
    {
        private readonly object syncRoot = new object();
        private readonly DbInstance database;

        public UserDataStore()
        {
            database = DatabaseFactory.OpenUserDatabase();
        }

        ~UserDataStore()
        {
            database?.Dispose();
        }

        public void SaveAttribute(Classification record)
        {
            lock (syncRoot)
            {
                // Without this delete, repeated saves would leave several rows for one category
                // and code.
                DeleteAttribute(record);
                database.Table<Classification>().Save(record);
            }
        }

        public void DeleteAttribute(Classification record)
        {
            lock (syncRoot)
            {
                // Deletes every record that matches; with zero matches nothing is removed.
                List<Classification> matches = database.Table<Classification>().IndexQuery<string, string>("UserProperty").Key(record.Category, record.Code).ToList();
                if (matches.Count > 0)
                    database.Table<Classification>().Delete(matches);
            }
        }

        public UserRecord BuildUserRecord(UserId user)
        {
            lock (syncRoot)
            {
                List<Classification> records = database.Table<Classification>().IndexQuery<string>("UserId").Key(user.Id).ToList();
                // Each row becomes a JSON property named by Code, whose value is Summary parsed as
                // JSON.
                return new UserRecord(user, records.Select(item => new JProperty(item.Code, JsonConvert.DeserializeObject(item.Summary))).ToList());
            }
        }

        public void RemoveSent(UserRecord record)
        {
            if (record == null)
                return;
            lock (syncRoot)
            {
                List<KeyDataPair<string, string>> pairs = record.Properties().Select(property => new KeyDataPair<string, string>(property.Name, JsonConvert.SerializeObject(property.Value))).ToList();
                List<Classification> stored = database.Table<Classification>().IndexQuery<string>("UserId").Key(record.Identity.Id).ToList();
                // Example: if age was sent as 30 but the stored Summary is now "31", the row is
                // kept for the next send.
                database.Table<Classification>().Delete(stored.Where(item => pairs.Any(pair => pair.Key == item.Code && pair.Data == item.Summary)));
            }
        }

        public void MoveAnonymousAttributesTo(UserId user)
        {
            lock (syncRoot)
            {
                List<Classification> anonymous = database.Table<Classification>().IndexQuery<string>("UserId").Key("31dd90d26f9e6a3").ToList();
                foreach (var item in anonymous)
                {
                    // Removing the row under the old category first keeps it from staying behind;
                    // SaveAttribute then replaces any row the user already had with that code.
                    DeleteAttribute(item);
                    item.Category = user.Id;
                    SaveAttribute(item);
                }
            }
        }
    }
}
