/*
 * Classifies a failure: network, argument, API key, unexpected local error, or other.
 */
namespace RenreNex.PCL.Results
{
    public enum ErrorType
    {
        NetworkUnavailable,
        ArgumentError,
        InvalidApiKey,
        Other,
        LocalUnexpectedError,
    }
}
