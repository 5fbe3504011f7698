using HutongGames.PlayMaker;

using ElvaRen.Tentacles2Touch;

using UnityEngine;

namespace ElvaRen.Framework.PlayMaker.Actions {
	[ActionCategory("ElvaRen")]
	public class SetActiveVanityItemAction : FsmStateAction {
		
		[UIHint(UIHint.Variable)]
		public FsmObject item;
		
		public override void Reset() {
			item = null;
		}
		
		// Code that runs on entering the state.
		public override void OnEnter() {

			// The cast yields null when the variable holds no gear item; then nothing is equipped,
			// but the action still finishes.
			ItemTypeGear vanityItem	= item.Value as ItemTypeGear;
			
			if (vanityItem != null) {
				LemmyVanityItemsHandler.Instance.SetActiveItem(vanityItem, false);
			}
			
			// Finish is required for the state machine to function properly.
			// It should be at the end of this function, after your custom code.
			Finish();
		}
	}
}
