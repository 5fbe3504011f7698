using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker.Actions {
	/// <summary>
	/// Wait until a UICachedPanel goes into closed mode.
	/// </summary>
	[ActionCategory("ElvaRen")]
	public class WaitForPanelClosed : HutongGames.PlayMaker.FsmStateAction
	{		
		/// <summary>
		/// The gameobject containing the panel.
		/// </summary>
		[UIHint(HutongGames.PlayMaker.UIHint.FsmGameObject)]
		[RequiredField]
		public HutongGames.PlayMaker.FsmGameObject panel;

		UICachedPanel cachedPanel;
	
		/// <summary>
		/// Reset / Initialisation
		/// </summary>
		public override void Reset()
		{
			panel = null;
			cachedPanel = null;
		}

		/// <summary>
		/// The action finishes once the panel reports closed. A GameObject without a UICachedPanel
		/// finishes on the first late update instead of waiting forever.
		/// </summary>
		public override void OnLateUpdate()
		{
			if (cachedPanel != null)
			{
				if (cachedPanel.IsClosed)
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
				cachedPanel = panel.Value.GetComponent<UICachedPanel>();
			}
			else
			{
				// With no panel object, the wait ends immediately and nothing is logged.
				Finish();
			}
		}
	}
}
