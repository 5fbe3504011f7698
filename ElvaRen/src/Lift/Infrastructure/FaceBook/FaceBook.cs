/*
 * Defines the shared contract for a login provider: an IFaceBook implementation is reached through
 * the static Manager.instance, reports each login or logout step through an OperationResult, and
 * exposes the signed-in user's token and UserInfo. Login and logout each run as a start step,
 * polling on an IsComplete check, then an End step that yields the result.
 */
using System.Collections;

namespace Lift.Infrastructure.FaceBook
{
	public class Manager
	{
		/// <summary>
		/// Stays null until an implementation is assigned, so readers must check before use.
		/// </summary>
		public static IFaceBook instance = null;
	}

	public class OperationResult
	{
		/// <summary>
		/// A new result reads as a failure: Success false, empty message, UnknownError, with Token
		/// left null.
		/// </summary>
		public OperationResult()
		{
			Success = false;
			ErrorMessage = string.Empty;
			ErrorCode = Error.UnknownError;
		}

		public bool Success { get; set; }
		public string ErrorMessage { get; set; }
		public Error ErrorCode { get; set; }
		public string Token { get; set; }
	}

	public class UserInfo
	{
		public string id = null;
		public string email = null;
		public string name = null;
	};

	public interface IFaceBook
	{
		string FaceBookAppId { get; set; }
		string FaceBookRedirectUri { get; set; }
		string FaceBookAuth { get;set; }

		IEnumerator DoLogin(LoginCallback callback);
		void StartLogin();
		bool IsLoginComplete();
		OperationResult EndLoginComplete();

		IEnumerator DoLogout(LogoutCallback callback);
		void StartLogout();
		bool IsLogoutComplete();
		OperationResult EndLogoutComplete();

		string AccessToken { get; }
		UserInfo UserInfo { get; }
		bool IsLoggedIn { get; }
	}
}
