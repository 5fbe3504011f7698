using System.Threading.Tasks;
using RenreNex.PCL.Results;

namespace Analytics.Data
{
    public partial class UserManager
    {
        /// <summary>
        /// Sends the user's feedback to the feedback endpoint: the message with the address to
        /// reply to and whether it reports a bug. An empty message is refused without sending.
        /// </summary>
        public async Task<IResult> SubmitFeedback(string replyTo, string message, bool isBug)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return new LocalFailureResult("Feedback message must not be empty", ErrorType.ArgumentError);
            }
            UserId user = Session;
            FeedbackEvent feedback = new FeedbackEvent();
            feedback.Feedback = new FeedbackMessage
            {
                Device = await sdkInfo.GetDeviceInfo(),
                EnvironmentObject = sdkInfo.GetAppInfo(),
                Message = message,
                IsBug = isBug,
                ReplyTo = replyTo,
                UserId = user.IsAnonymous ? null : user.Value
            };
            return await requestHandler.ExecuteRequest(feedback, user);
        }
    }
}
