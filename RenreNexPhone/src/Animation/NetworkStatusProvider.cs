using Microsoft.Phone.Net.NetworkInformation;
using Analytics.Data;

namespace RenreNex.Phone.Animation
{
    /// <summary>
    /// Utility class used to determine if the user has network available.
    /// </summary>
    public class NetworkStatusProvider : IModeProvider
    {
        /// <summary>
        /// Returns the network status.
        /// </summary>
        public ExecutionMode Mode
        {
            get
            {
                // Only availability is reported; the kind of connection is not distinguished.
                return DeviceNetworkInformation.IsNetworkAvailable ? ExecutionMode.Parallel : ExecutionMode.Sequential;
            }
        }
    }
}
