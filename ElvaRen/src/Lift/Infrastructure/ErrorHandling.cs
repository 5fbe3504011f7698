using System;

namespace Lift.Infrastructure
{
	/// <summary>
	/// Which server errors the ServiceRequestManager resolves by itself before the request is
	/// handed back: a clock skew is resynchronised, an expired access token is refreshed.
	/// </summary>
	[Flags]
	public enum ErrorHandling
	{
		None = 0,
		ClockSkew = 1,
		ExpiredAccess = 2,
		All = ClockSkew | ExpiredAccess
	}
}
