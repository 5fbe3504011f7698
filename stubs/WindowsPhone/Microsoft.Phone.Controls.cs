// Stands in for Microsoft.Phone.Controls on Windows Phone 8: the app's root frame and its pages. Navigation
// records the page asked for and raises Navigated; no page is drawn.
using System;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : FrameworkElement
    {
        private object content;

        /// <summary>The frame fills the phone's WVGA screen, 480 by 800.</summary>
        public PhoneApplicationFrame()
        {
            Width = 480d;
            MinHeight = 800d;
        }

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                var element = value as UIElement;
                if (element != null)
                    element.VisualParent = this;
            }
        }

        public Uri CurrentSource { get; private set; }

        public event EventHandler<NavigationEventArgs> Navigated;

        public bool Navigate(Uri source)
        {
            WindowsPhone.Screen.Show("navigate to " + source);
            CurrentSource = source;
            var handler = Navigated;
            if (handler != null)
                handler(this, new NavigationEventArgs(source));
            return true;
        }
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public IApplicationBar ApplicationBar { get; set; }
    }
}
