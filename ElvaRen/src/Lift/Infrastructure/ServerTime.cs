/*
 * Keeps a clock tied to server time: SyncTo records a server timestamp together with a local time,
 * and UtcNow adds the local seconds elapsed since then. Update must be fed the local time
 * regularly, because UtcNow measures elapsed time from that value. Before any sync, UtcNow returns
 * the device's UTC clock.
 */
using System;
using UnityEngine;

namespace Lift.Infrastructure
{
	public static class ServerTime
	{
		static bool IsSynced;
		static DateTime BaseServerTime;
		static float BaseLocalStartTime;
		static float CurrentLocalTimeDelta;

		public static void SyncTo(DateTime currentServerTime, bool useCurrent)
		{
			BaseServerTime = currentServerTime;
			if (useCurrent)
			{
				// With useCurrent, the base is the last value passed to Update rather than
				// Time.time.
				BaseLocalStartTime = CurrentLocalTimeDelta;
			}
			else
			{
				BaseLocalStartTime = Time.time;
			}
			IsSynced = true;
		}
		public static void SyncTo(string serverTimeString, bool useCurrent)
		{
			DateTime dt = DateTime.Parse(serverTimeString);
			dt = dt.ToUniversalTime();
			// The parsed time is converted to UTC and moved back one second before syncing.
			dt = dt - TimeSpan.FromSeconds(1);
			SyncTo(dt, useCurrent);
		}

		public static void Update(float timeSinceStart)
		{
			CurrentLocalTimeDelta = timeSinceStart;
		}

		public static string MakeString()
		{
			return string.Format("ServerB : {0}\nClient : {1}\nFinal : {2}",BaseServerTime.ToString("o"),DateTime.UtcNow.ToString("o"),UtcNow.ToString("o"));
		}
		public static DateTime UtcNow
		{
			get
			{
				if (!IsSynced)
				{
					return DateTime.UtcNow;
				}
				// Example: synced at local 10.0 to 12:00:00, then Update(15.5) gives 12:00:05.5.
				float localSinceStart = CurrentLocalTimeDelta - BaseLocalStartTime;
				return BaseServerTime + TimeSpan.FromSeconds(localSinceStart);
			}
		}
	}
}
