/*
 * PlayMaker action that closes the AnimatedPanel on a game object, either with its close animation
 * or at once. When WaitForClosed is set, OnEnter starts the close and OnLateUpdate polls IsClosed
 * each frame, sending ClosedEvent and finishing once the panel reports closed. Otherwise the
 * action finishes on entry. A missing game object or a missing AnimatedPanel component logs an
 * error and finishes, so the state never waits on nothing.
 */
using System;
using HutongGames.PlayMaker;
using Delegate = System.Delegate;

namespace ElvaRen.Framework.PlayMaker.Actions
{
	[ActionCategory("GameGUI")]
	public class ClosePanelAction : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.FsmGameObject)]
		public FsmGameObject Panel;
		public FsmBool WaitForClosed;
        public FsmEvent ClosedEvent;
        public FsmBool Immidiate;
	
		/// <summary>
		/// Set in OnEnter and read by OnLateUpdate. It stays null when no AnimatedPanel was found,
		/// which makes OnLateUpdate finish straight away.
		/// </summary>
		private AnimatedPanel cachedPanel;
	
		public override void Reset ()
		{
			this.Panel = null;
			this.WaitForClosed = null;
			this.cachedPanel = null;
            this.Immidiate = null;
            cachedPanel = null;
		}
	
		public override void OnLateUpdate()
		{
			if (this.cachedPanel != null && WaitForClosed.Value)
			{
				if (this.cachedPanel.IsClosed)
				{
                    if (ClosedEvent != null)
                    {
                        base.Fsm.Event(ClosedEvent);
                    }
					this.Finish();
				}
			}
			else
			{
				this.Finish();
			}
		}
	
		public override void OnEnter ()
		{
			if (this.Panel != null)
			{
				if (this.Panel.Value != null)
				{
					this.cachedPanel = this.Panel.Value.GetComponent<AnimatedPanel>();
					if (this.cachedPanel != null)
					{
                        // Immidiate is optional: a null variable falls back to the animated Close.
                        if (Immidiate != null && Immidiate.Value)
                        {
                            this.cachedPanel.CloseImmidiate();
                        }
                        else
                        {
                            this.cachedPanel.Close();
                        }
						if (!WaitForClosed.Value)
						{
							this.Finish();
						}
					}
					else
					{
						LogError("Tried to close panel, but AnimatedPanel was not found on gameobject " + this.Panel.Value);
						this.Finish();
					}
				}
				else
				{
					LogError("ClosePanelAction, panel not set in fsm");
					Finish();
				}
			}else{
				Finish();
			}
		}
	}
}
