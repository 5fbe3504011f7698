using System;

namespace Lift.Infrastructure
{
	/// <summary>
	/// Kinds of telemetry events. Each provider keeps the kinds it supports and drops the others;
	/// None reaches no provider.
	/// </summary>
	[Flags]
	public enum EventType
	{
		None = 0,
		CheckPoint = 1,
		TTY = 2,
		Error = 4,
		Crash = 8,
		Important = 16
	}
}
