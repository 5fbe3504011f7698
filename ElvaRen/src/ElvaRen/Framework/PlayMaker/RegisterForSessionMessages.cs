using System;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker
{
	public class RegisterForSessionMessages : HutongGames.PlayMaker.FsmStateAction
	{
		public enum Messages
		{
			
			StatsChanged

		}


		public RegisterForSessionMessages.Messages ReadOnly = RegisterForSessionMessages.Messages.StatsChanged;


		public RegisterForSessionMessages() { }

#if NETFX_CORE
        protected internal RegisterForSessionMessages(System.UIntPtr dummy) : base(dummy) { }
#endif


		public override void OnEnter()
		{
			RegisterForSessionMessages.Messages readOnly = this.ReadOnly;
			if (readOnly != RegisterForSessionMessages.Messages.StatsChanged)
			{
				throw new ArgumentOutOfRangeException();
			}
			else
			{
				MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.SessionMessages.StatsChanged>(this.StatsChanged, base.Fsm.GameObject);
			}
			base.Finish();
		}


		private void StatsChanged(ElvaRen.Messages.Tentacles2Touch.SessionMessages.StatsChanged message)
		{
			base.Fsm.Event("StatsChanged");

		}

#if NETFX_CORE
        public static unsafe long BridgeRegisterSessionMessagesOnEnter(long instance, long* args)
        {
            ((RegisterForSessionMessages)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnter();
            return -1;
        }
        public static unsafe long BridgeRegisterSessionMessagesStatsChanged(long instance, long* args)
        {
            ((RegisterForSessionMessages)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).StatsChanged((ElvaRen.Messages.Tentacles2Touch.SessionMessages.StatsChanged)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
            return -1;
        }
#endif
    }
}
