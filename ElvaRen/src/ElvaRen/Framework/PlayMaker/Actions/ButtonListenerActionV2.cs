/*
 * PlayMaker action that adds a callback to a UIButton's onClick list on state entry and finishes
 * at once. Each later click sends OnClick to Target, with the button stored as the event's game
 * object data.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
	[ActionCategory("GameGUI")]
	public class ButtonListenerActionV2 : FsmStateAction
	{
		[RequiredField]
		public FsmEvent OnClick;
		public FsmEventTarget Target;
		
		[CheckForComponent(typeof(UIButton))]
		[RequiredField]
		public FsmGameObject Button;
		
		public override void Reset ()
		{
			this.OnClick = null;
			this.Button = null;
			this.Target = null;
		}
		
		public override void OnEnter()
		{
			if (this.Button.Value != null && this.Target != null)
			{
				UIButton c = this.Button.Value.GetComponent<UIButton>();
				EventDelegate.Add(c.onClick, new EventDelegate.Callback(this.SendClick));
			}
			Finish();
		}
		
		private void SendClick()
		{
			// Setting GameObjectData before Fsm.Event lets the receiving state read which button
			// was clicked.
			Fsm.EventData.GameObjectData = this.Button.Value;
			base.Fsm.Event(this.Target, this.OnClick);
		}
	}
}
