/*
 * Plain result types for Xbox Live sign-in and sign-out: both status classes share the outcome
 * fields of LogInOutError, and IXboxLiveLogOut receives a LogOutStatus when sign-out completes.
 */
namespace Lift.Infrastructure.XboxLive
{
	public class LogInOutError
	{
		public LogInOutError() { }
		/// <summary>
		/// Ignores its argument; derived classes pass theirs here, so every field keeps its
		/// default.
		/// </summary>
		protected internal LogInOutError(System.UIntPtr dummy) { }
		public enum SuggestedAction
		{
			None,
			RouteToXboxSite,
			RetrySignIn,
			DisplayErrorMessage
		}

		/// <summary>
		/// The defaults read as a failed attempt with no suggested action, so the success path must
		/// set success explicitly.
		/// </summary>
		public bool success = false;
		public string errorMessage = null;
		public int hResult = 0;
		public SuggestedAction errorSuggestedAction = SuggestedAction.None;
	}

	public class LogInStatus : LogInOutError
	{
		public LogInStatus() { }
		protected internal LogInStatus(System.UIntPtr dummy) : base(dummy) { }
		/// <summary>
		/// Starts at 0 until assigned elsewhere.
		/// </summary>
		public ulong xuid = 0;
	}

	public class LogOutStatus : LogInOutError
	{
		public LogOutStatus() { }
		protected internal LogOutStatus(System.UIntPtr dummy) : base(dummy) { }
	}

    public class UserProfile
    {
        public UserProfile() { }
        protected internal UserProfile(System.UIntPtr dummy) { }
		/// <summary>
		/// Starts empty, not null.
		/// </summary>
		public string GamerTag = string.Empty;
    }

	public interface IXboxLiveLogOut
	{
		void LogOutCompletion (LogOutStatus ls);
	}
}
