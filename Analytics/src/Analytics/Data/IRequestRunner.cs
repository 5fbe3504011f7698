/*
 * Declares one synchronous call that returns the last location as LocationData.
 */
namespace Analytics.Data
{
    public interface IRequestRunner
    {
        LocationData GetLastLocation();
    }
}
