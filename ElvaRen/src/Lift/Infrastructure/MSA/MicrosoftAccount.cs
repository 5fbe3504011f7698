/*
 * Implements IMicrosoftAccount without platform support: login and logout end at once with a
 * failed OperationResult whose message says the platform lacks the feature. StartLogin,
 * StartLogout and CorruptToken do nothing, and both completion checks return true.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using InfrastructureWorkAround;

namespace Lift.Infrastructure.MSA
{	
	class MicrosoftAccount : IMicrosoftAccount
	{
		public MicrosoftAccount()
		{
			AccessToken = String.Empty;
		}

		public string AccessToken { get; private set; }

		public UserInfo UserInfo { get; private set; }

		public string Services { get; set; }

		/// <summary>
		/// Calls the callback directly with EndLoginComplete's result before ending, so callback
		/// must be non-null.
		/// </summary>
		public IEnumerator DoLogin(LoginCallback callback)
		{
			callback(EndLoginComplete());
			yield break;
		}

		public void StartLogin()
		{

		}

		public bool IsLoginComplete()
		{
			return true;
		}

		public OperationResult EndLoginComplete()
		{
			OperationResult result = new OperationResult { ErrorMessage = "Not Implemented On Platform" };            
			return result;
		}
		
		public IEnumerator DoLogout(LogoutCallback callback)
		{
			callback(EndLogoutComplete());
			yield break;
		}

		public void StartLogout()
		{

		}

		public bool IsLogoutComplete()
		{
			return true;
		}

		public OperationResult EndLogoutComplete()
		{
			OperationResult result = new OperationResult { ErrorMessage = "Not Implemented On Platform" };
			return result;
		}

		/// <summary>
		/// AccessToken starts empty and can only be set from inside this class, so this reads false
		/// until a token is stored.
		/// </summary>
		public bool IsLoggedIn
		{
			get { return !String.IsNullOrEmpty(AccessToken); }
		}

		public void CorruptToken()
		{
		}


	}
}
