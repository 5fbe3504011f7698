// Stands in for Windows Phone 8 SDK namespaces that the project's files import but use nothing from
// (Microsoft.Phone.UserData, Windows.Networking.Connectivity, Windows.Networking.PushNotifications,
// System.Runtime.InteropServices.WindowsRuntime): each holds only an internal marker so the import resolves.

namespace Microsoft.Phone.UserData
{
    internal static class Namespace
    {
    }
}

namespace Windows.Networking.Connectivity
{
    internal static class Namespace
    {
    }
}

namespace Windows.Networking.PushNotifications
{
    internal static class Namespace
    {
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    internal static class Namespace
    {
    }
}
