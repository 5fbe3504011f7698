using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker.Actions {
	/// <summary>
	/// Wait until an AnimatedPanel goes into open mode.
	/// </summary>
	[ActionCategory("ElvaRen")]
	public class WaitForPanelOpen : HutongGames.PlayMaker.FsmStateAction
	{
		/// <summary>
		/// The gameobject containing the panel.
		/// </summary>
		[UIHint(HutongGames.PlayMaker.UIHint.FsmGameObject)]
		[RequiredField]
		public HutongGames.PlayMaker.FsmGameObject panel;

		AnimatedPanel animatedPanel;
	
		/// <summary>
		/// Reset / Initialisation
		/// </summary>
		public override void Reset()
		{
			panel = null;
			animatedPanel = null;
		}

		/// <summary>
		/// The action finishes once the panel reports open. A GameObject without an AnimatedPanel
		/// finishes on the first late update instead of waiting forever.
		/// </summary>
		public override void OnLateUpdate()
		{
			if (animatedPanel != null)
			{
				if (animatedPanel.IsOpen)
				{
					Finish();
				}
			}
			else
			{
				Finish();
			}
		}

        /// <summary>
        /// Called when the state is entered.
        /// </summary>
		public override void OnEnter()
		{
			if (panel != null && panel.Value != null)
			{
				// GetComponent gives null when the component is absent; OnLateUpdate handles that
				// case.
				animatedPanel = panel.Value.GetComponent<AnimatedPanel>();
			}
			else
			{
				// Unlike WaitForPanelClosed, a missing panel object is logged as an error before
				// finishing.
				LogError("Panel was null");
				Finish();
			}
		}
	}
}
