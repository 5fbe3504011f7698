/*
 * Outcome of a request: a success flag with an error message and type, plus fetched cards or a
 * slideup, each paired with its own presence flag.
 */
using RenreNex.PCL.Models.Incoming;
using RenreNex.PCL.Models.Incoming.Cards;

namespace RenreNex.PCL.Results
{
    public interface IResult
    {
        bool IsSuccessful { get; }
        string ErrorMessage { get; }
        ErrorType ErrorType { get; }

        // Fetch Responses:
        bool HasCards { get; }
        BaseCard[] Cards { get; }
        bool HasSlideup { get; }
        Slideup Slideup { get; }
    }
}
