/*
 * Plays an AnimationClip while holding the Animation state's speed at 0, then moves its time by
 * hand with the unscaled delta that the batcher passes to BatchateUpdate. PlayClip registers and
 * starts a clip. BatchateUpdate advances it, wrapping Loop clips and clearing currentClip once a
 * Default or Once clip ends. Awake or OnEnable starts playClip, depending on PlayOnEnabled, and
 * OnDisable stops the Animation. Unity_Serialize and Unity_Deserialize write and read the same
 * fields in the same order, and static accessors and Invoke methods reach members through an
 * object or a GC handle.
 */
using UnityEngine;
using ElvaRen.Framework;
using WinRTBridge;

	/// <summary>
	/// Allows the playback of animations despite pausegame / slow motion.
	/// Wich is impossible with Animation.Play
	/// </summary>
		[RequireComponent(typeof(Animation))]
		public class RealTimeAnimation : BatchedBehavior<RealTimeAnimationBatcher, RealTimeAnimation>, UnityEngine.IUnitySerializable {

		/// <summary>
		/// Clip started by AutoPlay and by the parameterless PlayClip.
		/// </summary>
		public AnimationClip playClip;
		/// <summary>
		/// When set, AutoPlay moves the start to a random point between 0 and the clip length.
		/// </summary>
		public bool	randomizeStart;
		
		/// <summary>
		/// Clip that BatchateUpdate advances; null means there is nothing to advance.
		/// </summary>
		[SerializeField]
		protected AnimationClip currentClip;

		/// <summary>
		/// State of currentClip, looked up by clip name. It is not serialized and is rebuilt in
		/// Awake and PlayClip; BatchateUpdate skips while it is null.
		/// </summary>
		AnimationState animationState;
		/// <summary>
		/// Time worked out by the last BatchateUpdate; it is serialized but only written there.
		/// </summary>
		public float newTime;

		/// <summary>
		/// Chooses whether AutoPlay runs once in Awake (false) or on every OnEnable (true).
		/// </summary>
		public bool PlayOnEnabled;

		public RealTimeAnimation() {
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
		}
		/// <summary>
		/// Returns if the animation is currently playing
		/// </summary>
		public bool HasClip {
			// Stays true for Loop clips; it only turns false when BatchateUpdate ends a Default or
			// Once clip.
			get {
				return currentClip != null;
			}
		}
		/// <summary>
		/// A currentClip restored by deserialization gets its state looked up again here.
		/// playAutomatically is turned off so the Animation does not start a clip on its own.
		/// </summary>
		void Awake () {

			if (currentClip != null && animation != null) {
				animationState = animation[currentClip.name];
				animation.playAutomatically = false;
			}
			if (!PlayOnEnabled) {
				AutoPlay();
			}
		}
		/// <summary>
		/// With PlayOnEnabled, each re-enable restarts playClip from the beginning, or from a
		/// random point.
		/// </summary>
		protected override void OnEnable ()
		{
			base.OnEnable ();
			if (PlayOnEnabled) {
				AutoPlay();
			}
		}
		/// <summary>
		/// Stops the Animation but keeps currentClip and animationState.
		/// </summary>
		protected override void OnDisable ()
		{
			base.OnDisable ();
			if(animation != null) {
				animation.Stop();
			}
		}
		
		void AutoPlay () {
			if (playClip != null) {
				PlayClip( playClip );
				// Example: for a 2 s clip, the start lands anywhere from 0 to 2 s.
				if ( randomizeStart ) {
					animationState.time = Random.Range( 0f, animationState.length );
				}
			}
		}

		/// <summary>
		/// Example with a Loop clip of length 1 at time 0.5 and delta 2: the sum 2.5 wraps once to
		/// 1.5 and is then clamped to 1. With a Once clip of length 2 at time 1.9 and delta 0.2,
		/// the time is set to 2. On the next call oldTime 2 ≥ 2, so the clip is cleared without
		/// writing the time.
		/// </summary>
		public void BatchateUpdate(float unscaledDeltaTime) {
			if (currentClip != null && animationState != null) {
				float oldTime = animationState.time;
				float length = animationState.length;
				
				newTime = oldTime + unscaledDeltaTime;

					if (animationState.wrapMode == WrapMode.Loop && newTime > length) {
						newTime -= animationState.length;	
					}

				newTime = Mathf.Min (newTime, length);
	
				// Animation has stopped
				if (animationState.wrapMode == WrapMode.Default || animationState.wrapMode == WrapMode.Once) {
					// The test uses oldTime, so the last frame first lands exactly on the length
					// and the clip only ends on the following call.
					if (oldTime >= length) {
						// Speed goes back to 1, undoing the 0 that PlayClip set.
						animationState.speed = 1;
						currentClip = null;
					    return;
					}
				}
				animationState.time = newTime;
			}
		}
		/// <summary>
		/// currentClip and animationState are left as they are, so BatchateUpdate keeps writing the
		/// state's time after this.
		/// </summary>
		public void Stop () {
			if(animation != null) {
				animation.Stop();
			}
		}
				
		/// <summary>
		/// Set the position of the current animation with the fraction
		/// </summary>
		public void SetFraction(float fraction) {
			if (currentClip == null || animationState == null)
				return;

			// Example: fraction 0.5 on a 4 s clip sets time 2. The value is not clamped, so
			// fractions outside 0..1 pass straight through.
			animationState.time = fraction * animationState.length;
		}

		public void PlayClip () {
			PlayClip(playClip);
		}

		/// <summary>
		/// Does nothing when there is no Animation or the GameObject is inactive in the hierarchy.
		/// </summary>
		public void PlayClip (AnimationClip clip) {
			if(animation != null && gameObject.activeInHierarchy) {
				// sometimes this causes problems if the animations already started.
				animation.Stop();
				currentClip = clip;
				
				// GetClip returns null for an unknown name, and UnityEngine.Object's bool
				// conversion turns that into false. The clip is then added under its own name.
				if(animation.GetClip(clip.name) == false) {
					animation.AddClip(clip, clip.name);
				}
				
				animation.Play(clip.name);
				animationState = animation[currentClip.name];
				// Speed 0 keeps the Animation from moving the clip itself; only BatchateUpdate and
				// SetFraction change its time from here on.
				animationState.speed = 0;
			}
		}


		/// <summary>
		/// Registers the clip under its name without playing it; a clip already stored under that
		/// name is kept.
		/// </summary>
		public void AddClip(AnimationClip clip) {
			if(animation != null) {
				if(animation.GetClip(clip.name) == false) {
					animation.AddClip(clip, clip.name);
				}
			}
		}

		/// <summary>
		/// Align after each boolean pads the stream. The write order has to match Unity_Deserialize
		/// exactly, or every later field is read wrongly.
		/// </summary>
		public override void Unity_Serialize()
		{
		    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(playClip);
		    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(randomizeStart);
		    UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(currentClip);
		    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(newTime);
		    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(PlayOnEnabled);
		    UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		}
		
		public override void Unity_Deserialize()
		{
		    playClip = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
		    randomizeStart = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		    UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		    currentClip = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
		    newTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		    PlayOnEnabled = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		    UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		}
		
		/// <summary>
		/// The (object) casts test for a true null reference rather than Unity's overloaded
		/// equality, then swap each clip for its remapped instance.
		/// </summary>
		public override void Unity_RemapPPtrs()
		{
		    if ((object)playClip != null) playClip = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(playClip) as AnimationClip;
		    if ((object)currentClip != null) currentClip = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(currentClip) as AnimationClip;
		}
		protected internal RealTimeAnimation(System.UIntPtr dummy) : base(dummy) {
		}

/// <summary>
/// Static getters and setters reach randomizeStart, newTime and PlayOnEnabled through a plain
/// object instance.
/// </summary>
public static bool GetRandomizeStart(object instance)
{
return ((global::RealTimeAnimation)instance).randomizeStart;
}

public static void SetRandomizeStart(object instance, bool value)
{
((global::RealTimeAnimation)instance).randomizeStart = value;
}

public static float GetNewTime(object instance)
{
return ((global::RealTimeAnimation)instance).newTime;
}

public static void SetNewTime(object instance, float value)
{
((global::RealTimeAnimation)instance).newTime = value;
}

public static bool GetPlayOnEnabled(object instance)
{
return ((global::RealTimeAnimation)instance).PlayOnEnabled;
}

public static void SetPlayOnEnabled(object instance, bool value)
{
((global::RealTimeAnimation)instance).PlayOnEnabled = value;
}

/// <summary>
/// AddClip and PlayClipWithClip read the clip from the GC handle stored at *args. BatchateUpdate
/// and SetFraction read a float from args.
/// </summary>
[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeAddClip(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).AddClip((global::UnityEngine.AnimationClip)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeAutoPlay(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).AutoPlay();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeAwake(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Awake();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeBatchateUpdate(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).BatchateUpdate((*(float*)args));
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeGetHasClip(long instance, long* args)
{
// Unlike the other Invoke methods, this one returns a GC handle to the boxed HasClip value instead
// of -1.
return global::WinRTBridge.GCHandledObjects.ObjectToGCHandle(((object)((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).HasClip));
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeOnDestroy(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnDestroy();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeOnDisable(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnDisable();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeOnEnable(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnEnable();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokePlayClip(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).PlayClip();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokePlayClipWithClip(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).PlayClip((global::UnityEngine.AnimationClip)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeSetFraction(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).SetFraction((*(float*)args));
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeStop(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Stop();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeUnityDeserialize(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();
return -1;
}

[System.Security.SecuritySafeCriticalAttribute()]
public static unsafe long InvokeUnitySerialize(long instance, long* args)
{
((global::RealTimeAnimation)((object)global::WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();
return -1;
}
	}
