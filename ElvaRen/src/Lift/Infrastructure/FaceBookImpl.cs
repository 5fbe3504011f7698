/*
 * Implements IFaceBook with no provider behind it: login and logout complete at once and hand back
 * a default OperationResult, so every attempt reports Success false with UnknownError. DoLogin and
 * DoLogout chain the start step, a polling loop on the completion check and the End step, then
 * pass the result to the optional callback.
 */
using System.Collections;

namespace Lift.Infrastructure
{
	// Implementation Class IFaceBook
	public class FaceBookImpl : global::Lift.Infrastructure.FaceBook.IFaceBook
	{
		public FaceBookImpl()
		{
		}

		public string FaceBookAppId { get; set; }
		public string FaceBookRedirectUri { get; set; }
		public string FaceBookAuth { get; set; }
		public string FaceBookClaims { get; set; }

		public bool IsLoggedIn { get { return false; } }

		/// <summary>
		/// Yields null once per pass until IsLoginComplete is true. Since that check returns true
		/// at once, the loop body never runs and the callback fires on the first step.
		/// </summary>
		public IEnumerator DoLogin(global::Lift.Infrastructure.FaceBook.LoginCallback callback)
		{
			StartLogin();

			while (!IsLoginComplete())
			{
				yield return null;
			}

			global::Lift.Infrastructure.FaceBook.OperationResult res = EndLoginComplete();

			if (callback != null)
			{
				callback(res);
			}
		}

		public void StartLogin()
		{
		}

		public bool IsLoginComplete()
		{
			return true;
		}

		public global::Lift.Infrastructure.FaceBook.OperationResult EndLoginComplete()
		{
			return new global::Lift.Infrastructure.FaceBook.OperationResult();
		}

		public IEnumerator DoLogout(global::Lift.Infrastructure.FaceBook.LogoutCallback callback)
		{
			StartLogout();

			while (!IsLogoutComplete())
			{
				yield return null;
			}

			global::Lift.Infrastructure.FaceBook.OperationResult res = EndLogoutComplete();

			if (callback != null)
			{
				callback(res);
			}
		}

		public void StartLogout()
		{
		}

		public bool IsLogoutComplete()
		{
			return true;
		}

		public global::Lift.Infrastructure.FaceBook.OperationResult EndLogoutComplete()
		{
			return new global::Lift.Infrastructure.FaceBook.OperationResult();
		}

		public string AccessToken { get; set; }
		public global::Lift.Infrastructure.FaceBook.UserInfo UserInfo { get; set; }
	}
}
