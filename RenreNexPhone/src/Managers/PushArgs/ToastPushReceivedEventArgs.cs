using System;
using System.Collections.Generic;

namespace RenreNex.Phone.Managers.PushArgs
{
    /// <summary>
    /// A toast push notification the channel received while the app ran: its fields by name.
    /// </summary>
    public class ToastPushReceivedEventArgs : EventArgs
    {
        public IDictionary<string, string> ToastCollection { get; set; }
    }
}
