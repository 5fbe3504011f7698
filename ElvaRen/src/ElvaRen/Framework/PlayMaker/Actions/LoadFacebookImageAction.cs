using UnityEngine;
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions {
	/// <summary>
	/// Loads a facebook image from the netwoek for the provided FacebookImageController
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("ElvaRen")]
	public class LoadFacebookImageAction : HutongGames.PlayMaker.FsmStateAction
	{
		
		
		public HutongGames.PlayMaker.FsmString FriendID;
		
		[HutongGames.PlayMaker.CheckForComponent(typeof(FacebookImageController))]
		public FsmGameObject ImageController;

		public LoadFacebookImageAction() { }

#if NETFX_CORE
        protected internal LoadFacebookImageAction(System.UIntPtr dummy) : base(dummy) { }
#endif

		
		public override void Reset()
		{
			FriendID = null;
			ImageController = null;
		}
		// Code that runs on entering the state.
		public override void OnEnter()
		{
			if(ImageController.Value != null)
    		{
    			FacebookImageController imageController =ImageController.Value.GetComponent<FacebookImageController>();
    			imageController.Person = Assets.Code.Framework.Social.Person.GetPerson(FriendID.Value);
    		}
    		else
    		{
    			LogError("ImageController was null");
    		}
			this.Finish();
		}

#if NETFX_CORE
        public static unsafe long BridgeLoadFacebookImageOnEnter(long instance, long* args)
        {
            ((LoadFacebookImageAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnter();
            return -1;
        }
        public static unsafe long BridgeLoadFacebookImageReset(long instance, long* args)
        {
            ((LoadFacebookImageAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Reset();
            return -1;
        }
#endif
    }
}
