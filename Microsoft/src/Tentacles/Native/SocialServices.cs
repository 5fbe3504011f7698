/*
 * Answers two game messages with phone launchers: RateGame opens the store review page and
 * OpenWebsite opens the given URL in the browser. Initialize must run before either message is
 * handled, and the handlers run on the UI dispatcher through MessageSystemWP.
 */
using System;
using System.Net.NetworkInformation;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.UserData;
using static ElvaRen.Messages.Tentacles2Touch.CoreMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.WindowsMessages;
using Microsoft.Phone.Shell;
using System.Windows;
using System.Windows.Controls;
using ElvaRen.Framework;
using Template.Native;
using Windows.Networking.Connectivity;
using Windows.Networking.PushNotifications;


namespace Tentacles.Native
{
    class SocialServices
    {
        public void Initialize()
        {
            MessageSystemWP.Register<RateGame>(OnRateGame);
            MessageSystemWP.Register<OpenWebsite>(OnOpenWebsite);
        }

        private void OnRateGame(RateGame message)
        {
            MarketplaceReviewTask task = new MarketplaceReviewTask();
            task.Show();
        }

        private void OnOpenWebsite(OpenWebsite message)
        {
            WebBrowserTask wtask = new WebBrowserTask();
            // UriKind.Absolute makes a relative or malformed URL throw here, inside the dispatcher
            // callback.
            wtask.Uri = new Uri(message.URL, UriKind.Absolute);
            wtask.Show();
        }

    }
}
