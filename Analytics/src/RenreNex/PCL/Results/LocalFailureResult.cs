/*
 * Holds the message and error type given at construction and reports them as a result that is
 * never successful, with no cards and no slideup.
 */
using RenreNex.PCL.Models.Incoming;
using RenreNex.PCL.Models.Incoming.Cards;

namespace RenreNex.PCL.Results
{
    /// <summary>
    /// A request that failed on the device, before or without a server reply.
    /// </summary>
    public class LocalFailureResult : IResult
    {
        public LocalFailureResult(string message, ErrorType errorType)
        {
            ErrorMessage = message;
            ErrorType = errorType;
        }

        public bool IsSuccessful { get { return false; } }
        public string ErrorMessage { get; private set; }
        public ErrorType ErrorType { get; private set; }
        public bool HasCards { get { return false; } }
        /// <summary>
        /// Cards and Slideup are null rather than empty, and HasCards and HasSlideup report false
        /// so callers can tell before reading them.
        /// </summary>
        public BaseCard[] Cards { get { return null; } }
        public bool HasSlideup { get { return false; } }
        public Slideup Slideup { get { return null; } }
    }
}
