using System;
using UnityEngine;
using UObject = UnityEngine.Object;

namespace ElvaRen.Framework.PlayMaker
{
	/// <summary>
	/// Searches for a parent PlayMakerFSM.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("ElvaRen")]
	public class GetParentFSM : HutongGames.PlayMaker.FsmStateAction
	{


		[HutongGames.PlayMaker.RequiredField()]
		public HutongGames.PlayMaker.FsmGameObject storeFsm;

		public GetParentFSM() { }

#if NETFX_CORE
        protected internal GetParentFSM(System.UIntPtr dummy) : base(dummy) { }
#endif

		
		public override void Reset()
		{
			storeFsm = null;
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			Transform parentTransform = this.Fsm.GameObject.transform.parent;

			while (parentTransform != null)
			{
				PlayMakerFSM parentFSM = parentTransform.GetComponent<PlayMakerFSM>();
				if (parentFSM != null)
				{
                    this.storeFsm.Value = parentFSM.gameObject;
					parentTransform = null;
				}
				else
				{
					parentTransform = parentTransform.transform.parent;
				}
			}
			this.Finish();
		}

#if NETFX_CORE
        public static unsafe long BridgeGetParentFsmOnEnter(long instance, long* args)
        {
            ((GetParentFSM)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnter();
            return -1;
        }
        public static unsafe long BridgeGetParentFsmReset(long instance, long* args)
        {
            ((GetParentFSM)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Reset();
            return -1;
        }
#endif
    }
}
