/*
 * Manages a user session: it sets or changes the user ID, submits feedback, syncs the session and
 * fetches feed and slideup content. It also records events and handles exceptions. OnResume and
 * OnPause take resume and pause notifications, and each asynchronous operation reports its outcome
 * through an IResult.
 */
using System;
using System.Threading.Tasks;
using RenreNex.PCL.Results;

namespace Analytics.Data
{
    public interface ISessionController
    {
        UserId Session { get; }
        void SetUserId(string userId);
        void ChangeUser(string userId);
        /// <summary>
        /// Passing true for isBug marks the feedback as a bug report.
        /// </summary>
        Task<IResult> SubmitFeedback(string replyTo, string message, bool isBug);
        Task<IResult> SyncSession();
        Task<IResult> RequestFeed();
        Task<IResult> RequestSlideup();
        void OnResume();
        void OnPause();
        void RecordEvent(AnalyticsEvent analyticsEvent);
        void HandleError(Exception exception);
    }
}
