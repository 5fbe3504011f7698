using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker.Actions {
	/// <summary>
	/// Checks if a texture is null or not.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("ElvaRen")]
	public class IsTextureNull : HutongGames.PlayMaker.FsmStateAction
	{
	
	
		[HutongGames.PlayMaker.RequiredField()]
		public FsmTexture texture;
		
		public HutongGames.PlayMaker.FsmEvent IsNull;
		public HutongGames.PlayMaker.FsmEvent NotNull;

		public IsTextureNull() { }

#if NETFX_CORE
        protected internal IsTextureNull(System.UIntPtr dummy) : base(dummy) { }
#endif
	
		public override void Reset()
		{
			texture = null;
			IsNull = null;
			NotNull = null;
		}
		
		// Code that runs on entering the state.
		public override void OnEnter()
		{
			if (texture.Value == null) {
				Fsm.Event(IsNull);
			} else {
				Fsm.Event(NotNull);
			}
			
			Finish();
		}

#if NETFX_CORE
        public static unsafe long BridgeIsTextureNullOnEnter(long instance, long* args)
        {
            ((IsTextureNull)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnter();
            return -1;
        }
        public static unsafe long BridgeIsTextureNullReset(long instance, long* args)
        {
            ((IsTextureNull)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Reset();
            return -1;
        }
#endif
    }
}
