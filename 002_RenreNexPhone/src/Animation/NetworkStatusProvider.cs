using Microsoft.Phone.Net.NetworkInformation;

namespace RenreNex.Phone.Animation
{
    /// <summary>
    /// Utility class used to determine if the user has network available.
    /// </summary>
    public class NetworkStatusProvider : INetworkStatus
    {
        /// <summary>
        /// Returns the network status.
        /// </summary>
        public NetworkState ConnectionType
        {
            get
            {
                // Only availability is reported; the kind of connection is not distinguished.
                return DeviceNetworkInformation.IsNetworkAvailable ? NetworkState.Connected : NetworkState.Disconnected;
            }
        }
    }
}
