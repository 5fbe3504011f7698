using System.Threading.Tasks;

namespace Analytics.Data
{
    public interface IUserDataProvider
    {
        Task<string> GetUserId();
        Task<string> GetSessionToken();
        /// <summary>
        /// The retry count is an int, so a negative value is not excluded by the type.
        /// </summary>
        Task<int> GetRetryCount();
        Task<string> GetApiKey();
        Task<string> GetDeviceName();
        Task<string> GetAppVersion();
    }
}
