/*
 * Static shortcuts to the app's current frame, page and application bar, each one resolved from
 * the one before it, starting at the root visual.
 */
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace RenreNex.Phone.Animation
{
    public class PhoneShell
    {
        #region General

        public static PhoneApplicationFrame RootFrame
        {
            get
            {
                return Application.Current.RootVisual as PhoneApplicationFrame;
            }
        }

        public static PhoneApplicationPage CurrentPage
        {
            get
            {
                // RootFrame is null when the root visual is not a PhoneApplicationFrame, and this
                // access then throws.
                return RootFrame.Content as PhoneApplicationPage;
            }
        }

        public static IApplicationBar ApplicationBar
        {
            get
            {
                return CurrentPage.ApplicationBar;
            }
        }

        #endregion General
    }
}
