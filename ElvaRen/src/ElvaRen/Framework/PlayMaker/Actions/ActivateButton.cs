/*
 * PlayMaker action that, on entering its state, turns the UIButton on a game object on or off and
 * refreshes its colour to match, then finishes at once.
 */
using System;
using HutongGames.PlayMaker;
using Delegate = System.Delegate;

namespace ElvaRen.Framework.PlayMaker.Actions
{
	[ActionCategory("ElvaRen")]
	public class ActivateButton : FsmStateAction
	{
		public FsmBool enable;
		public FsmBool immediate;
		
		[UIHint(UIHint.FsmGameObject)]
		public FsmGameObject button;
		
		public override void Reset()
		{
			button = null;
			immediate = null;
			button = null;
		}
	
		public override void OnEnter()
		{
			// A target without a UIButton leaves everything unchanged, but the action still
			// finishes.
			UIButton uIButton = button.Value.GetComponent<UIButton>();
			if (uIButton != null)
			{
				uIButton.enabled = enable.Value;
                uIButton.UpdateColor(enable.Value, immediate.Value);
			}
			Finish();
		}
	}
}
