/*
 * A PlayMaker action that, on entering its state, resets the position of a UIScrollView found on a
 * game object when ResetPosition is true, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
	[ActionCategory("ElvaRen")]
	public class UIScrollViewAction : FsmStateAction
	{
        public FsmBool ResetPosition;

		[CheckForComponent(typeof(UIScrollView))]
		public FsmGameObject ScrollView;


		public override void Reset()
		{
			ResetPosition = null;
			ScrollView = null;
		}

		// Code that runs when entering the state.
		public override void OnEnter()
		{
			// A missing object or component gives null here, which skips the reset instead of
			// throwing.
			UIScrollView scrollView = (ScrollView.Value != null) ? ScrollView.Value.GetComponent<UIScrollView>() : null;
			if (scrollView != null && ResetPosition.Value) {
				scrollView.ResetPosition();
			}

			Finish();
		}
	}
}
