/*
 * Contract for push handling: raises events for incoming raw and toast pushes, holds the toast
 * opt-in choice and registers the notification channel when enabled.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Navigation;
using RenreNex.Phone.Managers.PushArgs;

namespace RenreNex.Phone.Managers
{
    public interface IPushManager
    {
        event EventHandler<RawPushReceivedEventArgs> RawPushReceivedEvent;
        event EventHandler<ToastPushReceivedEventArgs> ToastPushReceivedEvent;

        bool? ToastOptInStatus { get; set; }

        void NavigationEvent(object sender, NavigationEventArgs navigationEventArgs);
        Task RegisterNotificationChannelIfEnabled();
    }
}
