/*
 * Routes notification requests to toast and tile handlers according to NotificationOptions flags.
 * NotificationData carries a notification's id, text, images and due date. NotificationManager
 * holds one static instance of each handler and passes the same data to whichever handlers the
 * flags select.
 */
using System;


namespace Lift.Infrastructure
{
	public class NotificationData
	{
		public string Id;
		public string Image;
		public string Text;
		public DateTime DueDate;
		public string WideImage;
	}

    interface IToastNotificationHandler
    {
        void Schedule(NotificationData note);
        void ClearPending();
    }
    interface ITileNotificationHandler
    {
        void Schedule(NotificationData note);
        void ClearPending();
    }
    class ToastNotificationHandler : IToastNotificationHandler
    {
        public void Schedule(NotificationData data)
        {
            
        }
        public void ClearPending()
        {

        }
    }

    class TileNotificationHandler : ITileNotificationHandler
    {
        public void Schedule(NotificationData note)
        {

        }
        public void ClearPending()
        {
        }
    }
    public static class NotificationManager
    {
        static IToastNotificationHandler ToastHandler = new ToastNotificationHandler();
        static ITileNotificationHandler TileHandler = new TileNotificationHandler();

        public static void Schedule(NotificationData note, NotificationOptions options)
        {
            // Each flag is tested separately, so Toast | Tile reaches both handlers, and options
            // with neither bit set do nothing.
            if ((options & NotificationOptions.Toast) == NotificationOptions.Toast)
            {
                ToastHandler.Schedule(note);
            }
            if ((options & NotificationOptions.Tile) == NotificationOptions.Tile)
            {
                TileHandler.Schedule(note);
            }
        }
        public static void ClearPendingNotifications(NotificationOptions options)
        {            
          // Clearing uses the same flag tests as Schedule, so one call can clear pending toasts,
          // tiles or both.
          if ((options & NotificationOptions.Toast) == NotificationOptions.Toast)
            {
                ToastHandler.ClearPending();
            }
            if ((options & NotificationOptions.Tile) == NotificationOptions.Tile)
            {
                TileHandler.ClearPending();
            }
        }
    }
}
