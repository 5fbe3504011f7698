/*
 * Tracks a login status for each social account in a static array indexed by the account's numeric
 * enum value. Create must run first. Slots 1 and 2 are XBoxLive and MicrosoftAccount, slot 0 keeps
 * the default account, and slot 3 is never filled. The loop-based queries examine only slots 0 to
 * 2.
 */
using System;

namespace Lift.Infrastructure
{
	public class SocialLogin
	{
		public SocialAccount Account;
		public SocialStatus Status;

		private static SocialLogin[] SocialLogins;

		public SocialLogin() { }

		public static void Create()
		{
			// The array holds four slots, but only 0 to 2 get objects; using an account whose
			// value is 3 hits the empty slot.
			SocialLogin[] logins = new SocialLogin[4];
			logins[1] = new SocialLogin() { Account = SocialAccount.XBoxLive };
			logins[2] = new SocialLogin() { Account = SocialAccount.MicrosoftAccount };
			logins[0] = new SocialLogin();
			SocialLogins = logins;
		}
		public static bool LoginRequired(SocialAccount account)
		{
			int index = Convert.ToInt32( account );
			return SocialLogins[ index ].Status == SocialStatus.NotUsed || SocialLogins[ index ].Status == SocialStatus.NeedsValidating;
		}

        public static bool IsLoggingIn(SocialAccount account)
        {
            int index = Convert.ToInt32(account);
            return SocialLogins[index].Status == SocialStatus.Validating;
        }

        public static void StartLogin(SocialAccount account)
        {
            int index = Convert.ToInt32(account);
            SocialLogins[ index ].Status = SocialStatus.Validating;
        }

		/// <summary>
		/// Not tied to one account: every slot currently Validating moves to Succeeded or Failed.
		/// </summary>
		public static void EndLogin(bool success)
		{
            for (int index = 0; index < 3; index++)
			{
                if( SocialLogins[index].Status == SocialStatus.Validating )
                    SocialLogins[index].Status = success ? SocialStatus.Succeeded : SocialStatus.Failed;
			}
		}

		public static SocialAccount FailedValidation()
		{
            // Checks slots in index order and returns the first failed account, or Unknown if none
            // has failed.
            for (int index = 0; index < 3; index++)
			{
                if( SocialLogins[index].Status == SocialStatus.Failed )
                    return SocialLogins[index].Account;
			}
			return SocialAccount.Unknown;
		}

		public static void NeedsValidation(SocialAccount account)
		{
			int index = Convert.ToInt32(account);
			SocialLogins[ index ].Status = SocialStatus.NeedsValidating;
		}

		public static void Unused( SocialAccount account )
		{
			int index = Convert.ToInt32( account );
			SocialLogins[ index ].Status = SocialStatus.NotUsed;
        }

        public static bool HasPendingValidations()
        {
			for (int index = 0; index < 3; index++)
			{
				if (SocialLogins[index].Status == SocialStatus.NeedsValidating)
					return true;
			}
			return false;
        }
	}
}
