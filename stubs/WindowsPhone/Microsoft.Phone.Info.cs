// Stands in for Microsoft.Phone.Info and Microsoft.Phone.Net.NetworkInformation on Windows Phone 8: what the
// phone tells about itself, read from this machine where it can be.
using System;

namespace Microsoft.Phone.Info
{
    public static class DeviceStatus
    {
        public static string DeviceManufacturer { get { return "Stand-in"; } }

        public static string DeviceName { get { return Environment.MachineName; } }
    }

    public static class DeviceExtendedProperties
    {
        /// <summary>"ApplicationWorkingSetLimit": the memory the app may use, in bytes (a long).</summary>
        public static object GetValue(string propertyName)
        {
            if (propertyName == "ApplicationWorkingSetLimit")
                return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
            throw new ArgumentOutOfRangeException("propertyName", propertyName, "Not a device property.");
        }
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public static class DeviceNetworkInformation
    {
        /// <summary>The stand-in phone has no cellular operator.</summary>
        public static string CellularMobileOperator { get { return string.Empty; } }

        public static bool IsNetworkAvailable
        {
            get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable(); }
        }
    }
}
