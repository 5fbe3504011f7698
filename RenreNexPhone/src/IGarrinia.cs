using System.Threading.Tasks;
using System.Windows.Navigation;
using RenreNex.Phone.Managers;
using RenreNex.PCL;
using RenreNex.PCL.Results;

namespace RenreNex.Phone
{
    public interface IGarrinia
    {
        PCL.IGarriniaUser GarriniaUser { get; }
        PCL.IEventLogger EventLogger { get; }

        IPushManager PushManager { get; }
        ISlideupManager SlideupManager { get; }

        /// <summary>
        /// Use to pass a custom URI mapper from your app to Garrinia.
        /// </summary>
        UriMapperBase UriMapper { get; set; }

        /// <summary>
        /// Indicates that the session started.
        /// </summary>
        bool OpenSession();

        /// <summary>
        /// Indicates that the session ended.
        /// </summary>
        bool CloseSession();

        /// <summary>
        /// Switches the user that later sessions and events are recorded under.
        /// </summary>
        void ChangeUser(string userId);

        /// <summary>
        /// Submit a feedback message.
        /// </summary>
        /// <param name="message">Message content.</param>
        /// <param name="replyToEmail">Email address the user would like to be contacted back on.</param>
        /// <param name="isReportingABug">True if the feedback is actually a bug report.</param>
        Task<IResult> SubmitFeedback(string replyToEmail, string message, bool isReportingABug);


        /// <summary>
        /// Request a feed from Garrinia.
        /// </summary>
        Task<IResult> RequestFeed();

        /// <summary>
        /// Fetches in-app slideup messages, returned as an asynchronous result like the feed
        /// request.
        /// </summary>
        Task<IResult> RequestSlideup();

        /// <summary>
        /// Asks for recorded data to be sent now rather than waiting for the next scheduled send.
        /// </summary>
        Task<IResult> RequestDataFlush();
    }
}
