using UnityEngine;

namespace Lift {
	public class UnityUtils {

		public static void QuitApplicationOrEditor() {
			// Application.Quit does not stop play mode in the editor.
			Application.Quit ();
		}
	}
}
