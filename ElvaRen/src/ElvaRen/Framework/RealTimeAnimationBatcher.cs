/*
 * Drives every RealTimeAnimation held by the BatchUpdater base from one Update per frame, so that
 * each clip advances in real time. Each item gets the frame's unscaled delta through
 * BatchateUpdate. The static Invoke methods turn a long GC handle back into the batcher and call
 * the matching instance method.
 */
using UnityEngine;

namespace ElvaRen.Framework {
using WinRTBridge;

	public class RealTimeAnimationBatcher : BatchUpdater<RealTimeAnimationBatcher, RealTimeAnimation>, UnityEngine.IUnitySerializable {

		public RealTimeAnimationBatcher() {
		}
	
		void Update() {
			// Time.unscaledDeltaTime ignores Time.timeScale, so clips keep moving while the game
			// runs at timeScale 0 or in slow motion.
			float fixedDeltaTime = Time.unscaledDeltaTime;
			for( i=0, count=batched.Count; i<count; i++ ) {
				batched[i].BatchateUpdate( fixedDeltaTime );
			}
		}
		public override void Unity_Serialize()
		{
		}
		
		public override void Unity_Deserialize()
		{
		}
		
		public override void Unity_RemapPPtrs()
		{
		}
		protected internal RealTimeAnimationBatcher(System.UIntPtr dummy) : base(dummy) {
		}

/// <summary>
/// The args pointer is not read by any of the batcher's Invoke methods, and each one returns -1.
/// </summary>
[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeUnityDeserialize(long instance, long* args)
{
((global::ElvaRen.Framework.RealTimeAnimationBatcher)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
{
((global::ElvaRen.Framework.RealTimeAnimationBatcher)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeUnitySerialize(long instance, long* args)
{
((global::ElvaRen.Framework.RealTimeAnimationBatcher)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeUpdate(long instance, long* args)
{
((global::ElvaRen.Framework.RealTimeAnimationBatcher)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Update();
return -1;
}
	}
}
