using System;
using System.Threading.Tasks;
using Analytics.Data;

namespace x
{
    /// <summary>
    /// The settings PushManager reads from its platform context under these names: the name of
    /// the push channel to find or open, and the push service name it is opened with.
    /// </summary>
    public static class PlatformContextCalls
    {
        public static Task<string> h(this IUserDataProvider platformContext)
        {
            return platformContext.GetPushChannelName();
        }

        public static Task<string> qn(this IUserDataProvider platformContext)
        {
            return platformContext.GetPushServiceName();
        }
    }

    /// <summary>
    /// What PushManager reports to the SDK core under these names: an unexpected failure, and a
    /// push notification opened with its campaign id.
    /// </summary>
    public static class ErrorReporterCalls
    {
        public static void qm(this ISessionController core, Exception exception)
        {
            core.HandleError(exception);
        }

        public static void qu(this ISessionController core, string campaignId)
        {
            new EventLogger(core).LogPushNotificationOpened(campaignId);
        }
    }

    public static class UrlHelper
    {
        /// <summary>
        /// A value taken from a navigation query, with its %-escapes undone.
        /// </summary>
        public static string qy(string queryValue)
        {
            return Uri.UnescapeDataString(queryValue);
        }
    }
}
