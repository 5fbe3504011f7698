/*
 * Runs a feed request for a given user and returns its result asynchronously.
 */
using System.Threading.Tasks;
using RenreNex.PCL.Results;

namespace Analytics.Data
{
    public interface ICardRequestHandler
    {
        Task<IResult> ExecuteRequest(FeedPayload requestParameters, UserId user);
    }
}
