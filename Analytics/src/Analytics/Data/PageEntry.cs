/*
 * Holds a page session key and its Unix-seconds timestamp, as saved by PageCache.
 */
namespace Analytics.Data
{
    public class PageEntry
    {
        private string key;
        private double timestamp;

        public string Key { get { return key; } set { key = value; } }
        public double Timestamp { get { return timestamp; } set { timestamp = value; } }
    }
}
