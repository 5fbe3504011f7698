using ElvaRen.Framework;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework {
	[HutongGames.PlayMaker.ActionCategory("ElvaRen")]
  public class HasNewCloudSaveAction : HutongGames.PlayMaker.FsmStateAction
	{
		public HasNewCloudSaveAction() { }

#if NETFX_CORE
        protected internal HasNewCloudSaveAction(System.UIntPtr dummy) : base(dummy) { }
#endif

	
	
		public FsmEvent TrueEvent;
		public FsmEvent FalseEvent;
	
	
		public override void Reset()
		{
			TrueEvent = null;
			FalseEvent = null;
		}
		public override void OnEnter()
		{
			if(SaveGameHelper.MustDoCloudMerge && SessionHandler.IsOnline)
			{
				this.Fsm.Event(TrueEvent);
			}
			else
			{
				this.Fsm.Event(FalseEvent);
			}
			this.Finish();
		}

#if NETFX_CORE
        public static unsafe long BridgeHasNewCloudSaveOnEnter(long instance, long* args)
        {
            ((HasNewCloudSaveAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnter();
            return -1;
        }
        public static unsafe long BridgeHasNewCloudSaveReset(long instance, long* args)
        {
            ((HasNewCloudSaveAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Reset();
            return -1;
        }
#endif
    }
}
