// Stands in for System.Windows.Navigation on Windows Phone 8: a navigation's arguments and the app's uri mapper.
using System;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    public abstract class UriMapperBase
    {
        public abstract Uri MapUri(Uri uri);
    }
}
