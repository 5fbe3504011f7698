namespace RenreNex.PCL
{
    /// <summary>
    /// Logs the app's events to Garrinia; each call returns true when the event was recorded.
    /// </summary>
    public interface IEventLogger
    {
        bool LogCustomEvent(string eventName);
        bool LogPurchase(string productId, string currencyCode, decimal price);
        bool LogFeedbackDisplayed();
        bool LogFeedDisplayed();
        bool LogFeedCardImpression(string cardId);
        bool LogFeedCardClick(string cardId);
        bool LogPushNotificationOpened(string campaignId);
    }
}
