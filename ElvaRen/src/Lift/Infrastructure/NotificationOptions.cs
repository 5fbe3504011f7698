/*
 * Flags for showing a notification as a toast, tile or both.
 */
using System;

namespace Lift.Infrastructure
{
	[Flags]
	public enum NotificationOptions
	{
		Toast = 1,
		Tile = 2
	}
}
