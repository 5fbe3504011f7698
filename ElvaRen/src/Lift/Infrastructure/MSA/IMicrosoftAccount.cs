/*
 * Declares the Microsoft account contract and its data: IMicrosoftAccount runs login and logout as
 * start, poll and End steps, each producing an OperationResult. It also exposes the access token,
 * the user's profile as UserInfo and a Services string.
 */
using System.Collections;
using JsonFx.Json;

namespace Lift.Infrastructure.MSA
{
	public class OperationResult
	{
		/// <summary>
		/// A new result reads as a failure with UnknownError until a caller sets Success.
		/// </summary>
		public OperationResult()
		{
			Success = false;
			ErrorMessage = string.Empty;
			ErrorCode = MSAError.UnknownError;
		}

		public bool Success { get; set; }
		public string ErrorMessage { get; set; }
		public MSAError ErrorCode { get; set; }
	}

	public class UserInfo
	{
		public string id = null;
		public string name = null;
		public string first_name = null;
		public string last_name = null;
		public string gender = null;
		public string locale = null;
		public string updated_time = null;
		
		/// <summary>
		/// Uses JsonFx to copy JSON members onto this instance's fields, so JSON keys must match
		/// field names such as first_name.
		/// </summary>
		public void Import (string json)
		{
			JsonReader reader = new JsonReader (json);
			reader.PopulateObject (this);
		}
		
		public override string ToString ()
		{
			var	b = new System.Text.StringBuilder ();
			b.AppendFormat ("id = '{0}' name = '{1}' first_name = '{2}' last_name = '{3}' gender = '{4}' locale = '{5}' updated_time = '{6}'", id, name, first_name, last_name, gender, locale, updated_time);
			
			return b.ToString ();
		}
	};

	public interface IMicrosoftAccount
	{
		IEnumerator DoLogin (LoginCallback callback);
		void StartLogin ();
		bool IsLoginComplete ();
		OperationResult EndLoginComplete ();

		IEnumerator DoLogout (LogoutCallback callback);
		void StartLogout ();
		bool IsLogoutComplete ();
		OperationResult EndLogoutComplete ();

		string AccessToken { get; }
		UserInfo UserInfo { get; }

		string Services { get; set; }
		bool IsLoggedIn { get; }

		void CorruptToken ();
	}
}
