namespace Lift.Infrastructure
{
	/// <summary>
	/// Outcome of Login.AutoLogin, as reported to its callback and kept in Login.Status.
	/// </summary>
	public enum LoginStatus
	{
		LoggingIn,
		LoginSuccess,
		LoginFailed,
		LoginUpgradeRequired,
		LoginSocialConflict
	}
}
