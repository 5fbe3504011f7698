/*
 * Declares an Xbox Live contract with start, completion-check and end calls for log-in and
 * log-out, plus title, user, token and profile properties.
 */
namespace Lift.Infrastructure.XboxLive
{
	public interface IXboxLive
{
		void StartAsyncLogIn();

		bool IsAsyncLogInComplete();

		LogInStatus EndAsyncLogin();

		void StartAsyncLogOut();

		LogOutStatus EndAsyncLogOut();

		bool IsAsyncLogOutComplete();

		void RegisterLogOutCallback(IXboxLiveLogOut o);

		uint TitleId { get; }

		ulong Xuid { get; }

		string SecurityToken { get; }

		UserProfile UserProfile { get; }
	}


}
