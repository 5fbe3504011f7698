/*
 * Static helper that asks Unity to quit the running application.
 */
using UnityEngine;

namespace Lift {
	public class UnityUtils {
		public UnityUtils() { }
		protected internal UnityUtils(System.UIntPtr dummy) { }

		public static void QuitApplicationOrEditor() {
			Application.Quit ();
		}
	}
}
