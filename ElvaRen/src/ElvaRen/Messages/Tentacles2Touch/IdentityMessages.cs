/*
 * Declares the identity messages: the end of the LiftLoginDone step with its LoginStatus, the end
 * of identity setup with a first-login flag, and a conflict signal that carries no data.
 */
using Lift.Infrastructure;

using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	public struct IdentityMessages
	{
		public struct LiftLoginDone : Message
		{
			public readonly LoginStatus Status;
			public LiftLoginDone  (LoginStatus status){Status = status;}
		}
		public struct IdentityInitDone : Message
		{
			public readonly bool FirstTimeLogin;
			public IdentityInitDone  (bool firstTimeLogin){FirstTimeLogin = firstTimeLogin;}
		}
		public struct IdentityConflict : Message
		{
		}
	}
}
