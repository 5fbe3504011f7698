using System;

namespace ElvaRen.Framework.PlayMaker
{
	public class RegisterForLevelMessages : HutongGames.PlayMaker.FsmStateAction
	{
		public enum Messages
		{
			
			SprintLoadedInPitstop

		}


		public Messages Message = Messages.SprintLoadedInPitstop;

		public HutongGames.PlayMaker.FsmEvent Event;


		public RegisterForLevelMessages() { }

#if NETFX_CORE
        protected internal RegisterForLevelMessages(System.UIntPtr dummy) : base(dummy) { }
#endif


		public override void Reset()
		{
			this.Event = null;
		}


		public override void OnEnter()
		{
			Messages message = this.Message;
			if (message != Messages.SprintLoadedInPitstop)
			{
				throw new ArgumentOutOfRangeException();
			}
			else
			{
				MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LevelMessages.SprintLoadingInPitstopDone>(this.SprintLoadingDone, base.Fsm.GameObject);
			}
			base.Finish();
		}


		private void SprintLoadingDone(ElvaRen.Messages.Tentacles2Touch.LevelMessages.SprintLoadingInPitstopDone message)
		{
			base.Fsm.Event(this.Event);

		}

#if NETFX_CORE
        public static unsafe long BridgeRegisterLevelMessagesOnEnter(long instance, long* args)
        {
            ((RegisterForLevelMessages)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnter();
            return -1;
        }
        public static unsafe long BridgeRegisterLevelMessagesReset(long instance, long* args)
        {
            ((RegisterForLevelMessages)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Reset();
            return -1;
        }
        public static unsafe long BridgeRegisterLevelMessagesSprintLoadingDone(long instance, long* args)
        {
            ((RegisterForLevelMessages)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SprintLoadingDone((ElvaRen.Messages.Tentacles2Touch.LevelMessages.SprintLoadingInPitstopDone)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
            return -1;
        }
#endif
    }
}
