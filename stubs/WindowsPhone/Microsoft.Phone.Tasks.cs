// Stands in for Microsoft.Phone.Tasks on Windows Phone 8: launchers that hand the user to another app (browser,
// store review). They print what they would open.
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class WebBrowserTask
    {
        public Uri Uri { get; set; }

        public void Show()
        {
            WindowsPhone.Screen.Show("web browser opens " + Uri);
        }
    }

    public sealed class MarketplaceReviewTask
    {
        public void Show()
        {
            WindowsPhone.Screen.Show("store opens this app's review page");
        }
    }
}
