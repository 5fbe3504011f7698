/*
 * Reports every push channel request as failed at once: the public entry forwards to the internal
 * method, which calls the completion delegate synchronously with false.
 */
using WinRTBridge;

namespace Lift.Infrastructure
{
	public class PushNotification
	{
		public PushNotification()
		{
		}

		public delegate void PushNotificationComplete(bool success);

		public static void RequestPushNotificationChannel (PushNotificationComplete pushNotificationComplete)
		{
			RequestPushNotificationChannelInternal (pushNotificationComplete);
		}

		public static void RequestPushNotificationChannelInternal (PushNotificationComplete pushNotificationComplete)
		{
			// early out for now
			pushNotificationComplete(false);
		}
	}
}
