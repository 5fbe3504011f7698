using System;

namespace Lift.Infrastructure.XboxLive
{
	/// <summary>
	/// Editor stub for the xbox live class so we can run in the editor on windows
	/// </summary>
	public class XboxLiveEditorStub : IXboxLive
	{
		protected internal XboxLiveEditorStub(System.UIntPtr dummy) { }

		/// <summary>
		/// Every member returns a fixed default, so sign-in code can run in the editor without a
		/// live service.
		/// </summary>
		public XboxLiveEditorStub()
		{
		}

		public void StartAsyncLogIn()
		{
		}
		public bool IsAsyncLogInComplete()
		{
			// Reports completion at once, so a caller polling for sign-in never waits.
			return true;
		}
		public LogInStatus EndAsyncLogin()
		{
			return new LogInStatus();
		}
		public void StartAsyncLogOut()
		{
		}
		public bool IsAsyncLogOutComplete()
		{
			return true;
		}
		public LogOutStatus EndAsyncLogOut()
		{
			return new LogOutStatus();
		}
		public void RegisterLogOutCallback(IXboxLiveLogOut o)
		{
		}
		public uint TitleId
		{
			get
			{
				// Zero title and user ids, with an empty token, are the editor's only identity.
				return 0;
			}
		}
		public UInt64 Xuid
		{
			get
			{
				return 0;
			}
		}
		public string SecurityToken
		{
			get
			{
				return string.Empty;
			}
		}
		public UserProfile UserProfile
		{
			get
			{
				return new UserProfile();
			}
		}
	}

	/// <summary>
	/// Software only - Xbox Live Manager class to hold instances of classes
	/// Should only be one instance, at start of session contains windows classes
	/// which should be replaced with Xbox Declearations as needed.
	/// </summary>
	public class Manager
	{
		public Manager() { }
		protected internal Manager(System.UIntPtr dummy) { }
		/// <summary>
		/// Starts as the editor stub; assigning another IXboxLive here switches every caller at
		/// once.
		/// </summary>
		public static IXboxLive instance = new XboxLiveEditorStub();
	}
}
