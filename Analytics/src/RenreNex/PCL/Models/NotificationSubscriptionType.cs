using System.Linq;
using RenreNex.PCL.Configuration;

namespace RenreNex.PCL.Models
{
    /// <summary>
    /// Valid notification subscription types (used to set whether a user should be subscribed to updates).
    /// </summary>
    public class NotificationSubscriptionType
    {
        private string _stringValue;
        /// <summary>
        /// Get the raw string representation.
        /// </summary>
        public string StringValue
        {
            get { return _stringValue; }
        }
        private NotificationSubscriptionType(string stringValue)
        {
            _stringValue = stringValue;
        }

        /// <summary>
        /// The user should be unsubscribed from push from this app.
        /// </summary>
        public static NotificationSubscriptionType Unsubscribed = new NotificationSubscriptionType("unsubscribed");

        /// <summary>
        /// The user should be subscribed to push from this app.
        /// </summary>
        public static NotificationSubscriptionType Subscribed = new NotificationSubscriptionType("subscribed");

        /// <summary>
        /// The user should be opted in to push from this app.
        /// </summary>
        public static NotificationSubscriptionType OptedIn = new NotificationSubscriptionType("opted_in");
    }
}
