/*
 * Advances every batched BaseBullet from a single Update, passing each one the frame time and
 * Lemmy's position. The last known position is kept, so bullets still receive a position on frames
 * where Lemmy.Instance is null.
 */
using ElvaRen.Framework;
using WinRTBridge;

namespace ElvaRen.Tentacles2Touch
{
	public class BaseBulletBatcher : BatchUpdater<BaseBulletBatcher, BaseBullet>, UnityEngine.IUnitySerializable
	{
		/// <summary>
		/// Remains Vector3.zero until a Lemmy instance has been seen at least once.
		/// </summary>
		private UnityEngine.Vector3 lastLemmyPosition;

		public BaseBulletBatcher()
		{
		}

		public void Update()
		{
			float timeElapsed = UnityEngine.Time.deltaTime;
			UnityEngine.Vector3 lemmyPosition;
			
			Lemmy lemmy = Lemmy.Instance;
			if (lemmy != null)
			{
				lastLemmyPosition = lemmy.transform.position;
			}
			// A local copy goes out by ref, so a bullet that changes it affects the bullets after
			// it in this frame but not the stored position.
			lemmyPosition = lastLemmyPosition;
			
			// The inherited i and count fields drive the loop. Because count is fixed here,
			// bullets added during the loop are not updated until the next frame.
			i = 0;
			count = batched.Count;
			while (i < count)
			{
				batched[i].BatchUpdate(timeElapsed, ref lemmyPosition);
				i++;
			}
		}

		public override void Unity_Serialize() {
		}

		public override void Unity_Deserialize() {
		}

		public override void Unity_RemapPPtrs() {
		}

		protected internal BaseBulletBatcher(System.UIntPtr dummy) : base(dummy) {
		}

		public unsafe static long InvokeUnityDeserialize(long instance, long* args) {
			((BaseBulletBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
			return -1;
		}

		public unsafe static long InvokeUnityRemapPPtrs(long instance, long* args) {
			((BaseBulletBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
			return -1;
		}

		public unsafe static long InvokeUnitySerialize(long instance, long* args) {
			((BaseBulletBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
			return -1;
		}

		public unsafe static long InvokeUpdate(long instance, long* args) {
			((BaseBulletBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update();
			return -1;
		}
	}
}
