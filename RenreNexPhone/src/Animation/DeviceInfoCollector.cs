using System;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Analytics.Data;

namespace RenreNex.Phone.Animation
{
    /// <summary>
    /// Every value is read once and cached in a field; later calls return the cached value even if
    /// the device setting changes. A null reading is not cached and is read again on the next call.
    /// </summary>
    public class DeviceInfoCollector : ISdkInfo
    {
        private string _garriniaDeviceId;
        private string _deviceManufacturer;
        private string _deviceOSVersion;
        private string _carrierName;
        private string _deviceLocale;
        private string _deviceTimezoneId;
        private string _versionText;
        private string _appName;
        private string _appVersion;

        private NotificationUriStore _notificationUriStore;
        public DeviceInfoCollector(NotificationUriStore notificationUriStore)
        {
            _notificationUriStore = notificationUriStore;
        }

        /// <summary>
        /// Get device info.
        /// </summary>
        /// <returns></returns>
        public async Task<DeviceInfo> GetDeviceInfo()
        {
            DeviceInfo device = new DeviceInfo();

            device.Model = DeviceModel;
            device.Carrier = CarrierName;
            device.Locale = CultureName;
            device.OperatingSystem = OsVersion;
            // This is the only awaited step, so the report is not complete until the screen class
            // has been read.
            device.Resolution = await GetVersionTextAsync();
            device.TimeZone = TimeZoneName;
            // The notification uri is read on every call and not cached, so each report carries
            // the store's current value.
            device.PushToken = _notificationUriStore.NotificationUri;

            return device;
        }

        /// <summary>
        /// Get the sdk and application info.
        /// </summary>
        /// <returns></returns>
        public AppInfo GetAppInfo()
        {
            var appInfo = new AppInfo();

            // The SDK version is a fixed string and does not come from the assembly.
            appInfo.SdkVersion = "1.1.1.1";
            appInfo.BundleIdentifier = AppName;
            appInfo.VersionName = AppVersion;

            return appInfo;
        }

        /// <summary>
        /// Gets the device unique identifier
        /// </summary>
        public string DeviceId
        {
            get
            {
                if (_garriniaDeviceId == null)
                {
                    // Read from the platform's publisher host id on first use and kept for the
                    // life of this object.
                    _garriniaDeviceId = Windows.Phone.System.Analytics.HostInformation.PublisherHostId; // hopefully a unique value
                }
                return _garriniaDeviceId;
            }
        }

        /// <summary>
        /// Gets the device manufacturer and name (for instance, Nokia Lumia 920)
        /// </summary>
        public string DeviceModel
        {
            get
            {
                if (_deviceManufacturer == null)
                {
                    _deviceManufacturer = PlatformDevice.MapWindowsPhoneDeviceCodeToModel(Microsoft.Phone.Info.DeviceStatus.DeviceManufacturer,
                        Microsoft.Phone.Info.DeviceStatus.DeviceName).ModelName;
                }
                return _deviceManufacturer;
            }
        }

        /// <summary>
        /// Gets the device OS version, which is the Windows Phone OS version (like 8.0)
        /// </summary>
        public string OsVersion
        {
            get
            {
                if (_deviceOSVersion == null)
                {
                    // The full OSVersion string is stored, which includes the platform name as
                    // well as the version numbers.
                    _deviceOSVersion = Environment.OSVersion.ToString();
                }
                return _deviceOSVersion;
            }
        }

        /// <summary>
        /// Gets the name of the device's mobile network operator.
        /// </summary>
        public string CarrierName
        {
            get
            {
                if (_carrierName == null)
                {
                    // May be empty when the phone has no cellular operator.
                    _carrierName = Microsoft.Phone.Net.NetworkInformation.DeviceNetworkInformation.CellularMobileOperator;
                }
                return _carrierName;
            }
        }

        /// <summary>
        /// Get device's current locale.
        /// </summary>
        public string CultureName
        {
            get
            {
                if (_deviceLocale == null)
                {
                    // Culture.Name returns language-COUNTRY
                    _deviceLocale = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                }

                return _deviceLocale;
            }
        }

        /// <summary>
        /// Get device's current timezone.
        /// </summary>
        public string TimeZoneName
        {
            get
            {
                // Attempt to use NodaTime's Tzdb to get a robust, cross-platform timezone ID. If it fails,
                // fall back to the Windows Phone local timezone.
                if (_deviceTimezoneId == null)
                {
                    try
                    {
                        // Gives an IANA zone id; if the system zone cannot be mapped, any
                        // exception falls through to the Windows standard name, which uses a
                        // different naming scheme.
                        _deviceTimezoneId = NodaTime.DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
                    }
                    catch
                    {
                        // The standard name stays the same in daylight saving time.
                        _deviceTimezoneId = TimeZoneInfo.Local.StandardName;
                    }
                }

                return _deviceTimezoneId;
            }
        }

        /// <summary>
        /// Gets the text of the device screen's class.
        /// </summary>
        public async Task<string> GetVersionTextAsync()
        {
            if (_versionText == null)
            {
                // Only the first call creates a DeviceScreen and awaits it; calls after that
                // return the cached text at once.
                DeviceScreen screen = new DeviceScreen();
                Stage stage = await screen.GetScreenClassAsync();
                _versionText = stage.ToString();
            }
            return _versionText;
        }

        /// <summary>
        /// Gets the application name.
        /// </summary>
        public string AppName
        {
            get
            {
                if (_appName == null)
                {
                    // The manifest is read once for both name and version, so whichever property
                    // is read first also fills in the other.
                    _LoadAppManifestInfo();
                }
                return _appName;
            }
        }

        /// <summary>
        /// Gets the application version name.
        /// </summary>
        public string AppVersion
        {
            get
            {
                if (_appVersion == null)
                {
                    _LoadAppManifestInfo();
                }
                return _appVersion;
            }
        }

        /// <summary>
        /// Reads the application name and version from the entry point assembly of the manifest.
        /// </summary>
        private void _LoadAppManifestInfo()
        {
            // Assumes AppManifest.xaml is in the package with both entry point attributes; a
            // missing attribute or type throws here.
            var manifest = System.Xml.Linq.XElement.Load("AppManifest.xaml");
            string reflectXmlPath = manifest.Attribute("EntryPointAssembly").Value;
            string startupTypeFullName = manifest.Attribute("EntryPointType").Value; // namespace + classname
            // Builds an assembly qualified name such as "MyApp.App,MyApp" so Type.GetType can find
            // the type in the entry assembly.
            string typeString = startupTypeFullName + "," + reflectXmlPath;

            var type = Type.GetType(typeString);
            var assembly = type.Assembly;
            var asmName = new System.Reflection.AssemblyName(assembly.FullName);

            _appName = asmName.Name;
            _appVersion = asmName.Version.ToString();
        }
    }
}
