/*
 * Declares device, app and device-id queries; only the device query is asynchronous.
 */
using System.Threading.Tasks;

namespace Analytics.Data
{
    public interface ISdkInfo
    {
        Task<DeviceInfo> GetDeviceInfo();
        AppInfo GetAppInfo();
        string DeviceId { get; }
    }
}
