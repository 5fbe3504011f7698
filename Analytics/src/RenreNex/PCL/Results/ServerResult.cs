/*
 * Wraps one parsed ApiResponse and answers the IResult questions from it, reading the response
 * again on every property access rather than caching. A reply with no Result has no Error, so it
 * counts as successful.
 */
using Analytics.Data;
using RenreNex.PCL.Models.Incoming;
using RenreNex.PCL.Models.Incoming.Cards;

namespace RenreNex.PCL.Results
{
    /// <summary>
    /// A parsed server reply: successful unless its result carries an error; the feed cards and
    /// the slideup come from its extras.
    /// </summary>
    public class ServerResult : IResult
    {
        private readonly ApiResponse response;

        public ServerResult(ApiResponse response)
        {
            this.response = response;
        }

        private ApiError Error
        {
            get { return response.Result == null ? null : response.Result.Error; }
        }

        public bool IsSuccessful { get { return Error == null; } }

        public string ErrorMessage { get { return Error == null ? null : Error.Message; } }

        public ErrorType ErrorType
        {
            // Only an error whose Type equals ApiError.InvalidApiKey maps to
            // ErrorType.InvalidApiKey; any other error, and the no-error case, report Other.
            get { return Error != null && Error.Type == ApiError.InvalidApiKey ? ErrorType.InvalidApiKey : ErrorType.Other; }
        }

        public bool HasCards { get { return Cards != null; } }

        /// <summary>
        /// Missing Extras gives null, so HasCards is false, but an empty feed array still counts as
        /// having cards.
        /// </summary>
        public BaseCard[] Cards { get { return response.Extras == null ? null : response.Extras.Feed; } }

        public bool HasSlideup { get { return Slideup != null; } }

        public Slideup Slideup { get { return response.Extras == null ? null : response.Extras.Slideup; } }
    }
}
