/*
 * Navigates the application's root phone frame to a requested absolute URI, and the two static
 * URIs are ready-made targets for callers.
 */
using Microsoft.Phone.Controls;
using System;
using System.Windows;

namespace RenreNex.Phone.Animation
{
    public class FeedNavigator
    {
        public static readonly Uri NewsfeedUri = new Uri(@"garrinia://newsfeed", UriKind.Absolute);
        public static readonly Uri FeedbackUri = new Uri(@"garrinia://feedback", UriKind.Absolute);

        public static void OpenPage(Uri extendedUri)
        {
            // If the root visual is not a PhoneApplicationFrame, or is not set yet, nothing
            // happens.
            var frame = Application.Current.RootVisual as PhoneApplicationFrame;
            if (frame == null)
            {
                return;
            }
            // A null URI or the page already shown is ignored.
            if(extendedUri != null && extendedUri != frame.CurrentSource)
            {
                frame.Navigate(extendedUri);
            }
        }
    }
}
