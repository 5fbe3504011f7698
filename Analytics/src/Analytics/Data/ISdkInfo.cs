using System.Threading.Tasks;

namespace Analytics.Data
{
    public interface ISdkInfo
    {
        Task<DeviceInfo> FetchCards();
        AppInfo GetProfile();
        string DeviceId { get; }
    }
}
