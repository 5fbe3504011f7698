/*
 * Holds one shared, reassignable IMicrosoftAccount, built as a MicrosoftAccount when the class
 * initializes.
 */
using UnityEngine;

namespace Lift.Infrastructure.MSA
{
	public static class Manager
	{
		public static IMicrosoftAccount Instance = new MicrosoftAccount();
	}
}
