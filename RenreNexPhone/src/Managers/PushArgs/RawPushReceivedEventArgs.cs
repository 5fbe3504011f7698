using System;
using Microsoft.Phone.Notification;

namespace RenreNex.Phone.Managers.PushArgs
{
    /// <summary>
    /// A raw push notification the channel received.
    /// </summary>
    public class RawPushReceivedEventArgs : EventArgs
    {
        public HttpNotification Notification { get; set; }
    }
}
