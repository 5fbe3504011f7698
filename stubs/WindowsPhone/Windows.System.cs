// Stands in for the small WinRT services on Windows Phone 8: the display's dpi (Windows.Graphics.Display), the uri
// launcher (Windows.System), and the device id for the app's publisher (Windows.Phone.System.Analytics).
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Windows.Graphics.Display
{
    public static class DisplayProperties
    {
        /// <summary>A WVGA screen at scale factor 100.</summary>
        public static float LogicalDpi { get { return 96f; } }
    }
}

namespace Windows.System
{
    public static class Launcher
    {
        /// <summary>Prints the uri; no other app is here to take it, so it answers false.</summary>
        public static Task<bool> LaunchUriAsync(Uri uri)
        {
            WindowsPhone.Screen.Show("launch " + uri);
            return Task.FromResult(false);
        }
    }
}

namespace Windows.Phone.System.Analytics
{
    public static class HostInformation
    {
        /// <summary>A stable id for this device (a hash of the machine's name).</summary>
        public static string PublisherHostId
        {
            get
            {
                using (var sha = SHA256.Create())
                    return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName)));
            }
        }
    }
}
