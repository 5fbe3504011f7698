using System;

namespace Analytics.Data
{
    /// <summary>
    /// Time stamps for events, sessions and the payload environment, in seconds since the Unix
    /// epoch (UTC).
    /// </summary>
    public static class UnixClock
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static double NowUnixSeconds()
        {
            return (DateTime.UtcNow - Epoch).TotalSeconds;
        }
    }
}
