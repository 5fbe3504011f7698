using System.Threading.Tasks;

namespace Analytics.Data
{
    public interface IUserDataProvider
    {
        Task<string> GetApiKey();
        Task<string> GetServerUrl();
        /// <summary>
        /// The flush interval is an int, so a negative value is not excluded by the type.
        /// </summary>
        Task<int> GetFlushIntervalSeconds();
        Task<string> GetPushChannelName();
        Task<string> GetPushServiceName();
        Task<string> GetGcmSenderId();
    }
}
