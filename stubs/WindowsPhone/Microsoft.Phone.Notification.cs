// Stands in for Microsoft.Phone.Notification on Windows Phone 8: push notification channels. Opening a channel
// hands back the address a push service would post to (ChannelUriUpdated); channels are found again by name
// while the app runs. No push ever arrives, as no push service is here.
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Notification
{
    public class HttpNotificationChannel
    {
        private static readonly Dictionary<string, HttpNotificationChannel> open = new Dictionary<string, HttpNotificationChannel>();
        private readonly string channelName;
        private readonly string serviceName;

        public HttpNotificationChannel(string channelName, string serviceName)
        {
            this.channelName = channelName;
            this.serviceName = serviceName;
        }

        public Uri ChannelUri { get; private set; }

        public event EventHandler<NotificationChannelUriEventArgs> ChannelUriUpdated;
        public event EventHandler<NotificationChannelErrorEventArgs> ErrorOccurred;
        public event EventHandler<HttpNotificationEventArgs> HttpNotificationReceived;
        public event EventHandler<NotificationEventArgs> ShellToastNotificationReceived;

        /// <summary>The open channel of this name, or null.</summary>
        public static HttpNotificationChannel Find(string channelName)
        {
            lock (open)
            {
                HttpNotificationChannel channel;
                return open.TryGetValue(channelName, out channel) ? channel : null;
            }
        }

        /// <summary>Opens the channel and hands back its address through ChannelUriUpdated.</summary>
        public void Open()
        {
            lock (open)
                open[channelName] = this;
            ChannelUri = new Uri("http://127.0.0.1/push/" + Uri.EscapeDataString(serviceName) + "/" + Guid.NewGuid().ToString("N"));
            WindowsPhone.Screen.Show("push channel " + channelName + " opened: " + ChannelUri);
            var handler = ChannelUriUpdated;
            if (handler != null)
                handler(this, new NotificationChannelUriEventArgs(ChannelUri));
        }

        public void BindToShellToast()
        {
            WindowsPhone.Screen.Show("push channel " + channelName + " shows toasts");
        }

        public void BindToShellTile()
        {
            WindowsPhone.Screen.Show("push channel " + channelName + " updates tiles");
        }

        public void Close()
        {
            lock (open)
                open.Remove(channelName);
            WindowsPhone.Screen.Show("push channel " + channelName + " closed");
        }
    }

    public class NotificationChannelUriEventArgs : EventArgs
    {
        internal NotificationChannelUriEventArgs(Uri channelUri)
        {
            ChannelUri = channelUri;
        }

        public Uri ChannelUri { get; private set; }
    }

    public class NotificationChannelErrorEventArgs : EventArgs
    {
    }

    public class HttpNotification
    {
    }

    public class HttpNotificationEventArgs : EventArgs
    {
        public HttpNotification Notification { get; private set; }
    }

    public class NotificationEventArgs : EventArgs
    {
        public IDictionary<string, string> Collection { get; private set; }
    }
}
