/*
 * Shows queued slide-up messages in a phone popup and acts on the user's tap. The base class runs
 * the queue, while this class supplies the popup, builds each message's control through a settable
 * factory and handles the tap by its click action: opening the news feed page, opening the browser
 * or just closing. The ISlideupManagerBase members are implemented explicitly and only forward to
 * the base's queue methods and callback delegates, so callers reach them through that interface.
 * Until SlideupControlFactory is set, nothing can be shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using RenreNex.Phone.Managers;
using RenreNex.PCL.Models.Incoming;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using RenreNex.PCL.Managers;

namespace RenreNex.Phone.Animation
{
    /// <summary>
    /// Reaching AddSlideup, RequestDisplaySlideup and the callbacks requires a reference typed as
    /// ISlideupManagerBase.
    /// </summary>
    public class PhoneSlideupManager : SlideupManagerBase, ISlideupManager, ISlideupManagerBase
    {
        public ISlideupControlFactory SlideupControlFactory { get; set; }

        public PhoneSlideupManager()
        {
            // The popup must exist before the base subscribes to its events.
            Popup = new SlideupPopup();
            base.SubscribePopupEvents();
        }

        /// <summary>
        /// Despite its name, a true result means the content was already set and the popup opened
        /// here. It returns false, with nothing shown, when the factory is missing, the factory
        /// returns no control for this slideup, or Popup is not a SlideupPopup.
        /// </summary>
        protected override bool CanDisplay(Slideup slideup)
        {
            if (SlideupControlFactory == null)
                return false;

            UserControl inApp = SlideupControlFactory.GetSlideupControl(slideup);
            if (inApp == null)
                return false;

            SlideupPopup phoneDisplayController = Popup as SlideupPopup;
            if (phoneDisplayController != null)
            {
                phoneDisplayController.SetContent(inApp, slideup);
                Popup.Open(true);
                return true;
            }

            return false;
        }

        protected override void DisplaySlideup(Slideup slideup)
        {
            switch (slideup.ClickAction)
            {
                // Navigation happens only when a uri mapper exists and maps to something other
                // than the unmapped feed path; otherwise the popup just closes.
                case ClickAction.NEWS_FEED:
                /**
                 * Let the app's uri mapper decide which page shows the news feed.
                 */
                Uri resultUri = null;
                if (Garrinia.SharedInstance.UriMapper != null)
                {
                    resultUri = Garrinia.SharedInstance.UriMapper.MapUri(FeedNavigator.NewsfeedUri);
                }
                Popup.Close(false);
                if (resultUri != null)
                {
                    /**
                     * The mapped uri still points at the unmapped news feed uri, so there is no page to open.
                     */
                    if (resultUri.IsAbsoluteUri)
                    {
                        if (resultUri.AbsolutePath == FeedNavigator.NewsfeedUri.AbsolutePath)
                        {
                            break;
                        }
                    }
                    FeedNavigator.OpenPage(resultUri);
                    return;
                }
                break;
                case ClickAction.URI:
                Popup.Close(false);
                if (slideup.Uri != null)
                {
                    /**
                     * Open the slideup's uri in the browser.
                     */
                    WebBrowserTask browserTask = new WebBrowserTask();
                    browserTask.Uri = slideup.Uri;
                    browserTask.Show();
                }
                break;
                // This is the only branch that closes with true; every other action closes with
                // false.
                case ClickAction.NONE:
                Popup.Close(true);
                break;
                default:
                Popup.Close(false);
                break;
            }
        }

        /// <summary>
        /// Matches the navigation event signature so it can be attached to frame navigation,
        /// keeping the popup drawn on the new page.
        /// </summary>
        public void NavigationEvent(object sender, NavigationEventArgs e)
        {
            /**
             * Redraw the current slideup after navigation.
             */
            Popup.Redraw();
        }

        void ISlideupManagerBase.AddSlideup(Slideup slideup)
        {
            base.AddSlideupInternal(slideup);
        }


        bool ISlideupManagerBase.RequestDisplaySlideup()
        {
            return base.TryShowNext();
        }

        void ISlideupManagerBase.HideCurrentSlideup(bool wasClicked)
        {
            base.CloseSlideup(wasClicked);
        }

        /// <summary>
        /// The get and set act directly on the base's delegate, so assigning through the interface
        /// replaces that callback for the whole manager.
        /// </summary>
        SlideupManagerBase.SlideupReceivedDelegate ISlideupManagerBase.SlideupReceived
        {
            get
            {
                return base.SlideupReceived;
            }
            set
            {
                base.SlideupReceived = value;
            }
        }

        SlideupManagerBase.BeforeSlideupDisplayedDelegate ISlideupManagerBase.BeforeSlideupDisplayed
        {
            get
            {
                return base.BeforeSlideupDisplayed;
            }
            set
            {
                base.BeforeSlideupDisplayed = value;
            }
        }

        SlideupManagerBase.SlideupClickedDelegate ISlideupManagerBase.SlideupClicked
        {
            get
            {
                return base.SlideupClicked;
            }
            set
            {
                base.SlideupClicked = value;
            }
        }

        SlideupManagerBase.SlideupDismissedDelegate ISlideupManagerBase.SlideupDismissed
        {
            get
            {
                return base.SlideupDismissed;
            }
            set
            {
                base.SlideupDismissed = value;
            }
        }

    }
}
