namespace Lift.Infrastructure
{
	/// <summary>
	/// The social networks a player can log in with. SocialLogin uses the value as the index of the
	/// account's slot, so the order is fixed: Facebook is the default (0).
	/// </summary>
	public enum SocialAccount
	{
		Facebook = 0,
		XBoxLive = 1,
		MicrosoftAccount = 2,
		Unknown = 3,
		/// <summary>
		/// Same value as XBoxLive, the name the phone layer uses.
		/// </summary>
		Xbl = XBoxLive
	}

	/// <summary>
	/// Where a social login stands in the automatic login. NotUsed is the default.
	/// </summary>
	public enum SocialStatus
	{
		NotUsed,
		NeedsValidating,
		Validating,
		Succeeded,
		Failed
	}
}
