/*
 * Holds shared tuning for popping pickups in a ScriptableObject and moves it through a custom
 * serialization stream. Unity_Serialize and Unity_Deserialize walk the fields in one fixed order:
 * the radius, three curves, two particle references, then the two audio triggers, each of which
 * serializes itself. Unity_RemapPPtrs then swaps the particle references for their replacement
 * instances and lets each trigger remap its own. The static Invoke methods turn a GC handle back
 * into the instance and call the matching method.
 */
using System;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Shared tuning asset for popping pickups: pop radius, animation curves, effects and sounds.
	/// </summary>
	public class PoppingPickupData : ScriptableObject
	{
		/// <summary>
		/// Compared squared against the player distance, so it is in world units.
		/// </summary>
		public float PopUpRadius = 20f;
		public AnimationCurve RotationPeriodCurve;
		public AnimationCurve PopCurve;
		public AnimationCurve PopScaleCurve;
		/// <summary>
		/// The particle systems are object references, so unlike the radius and curves they are
		/// also passed through the remapper in Unity_RemapPPtrs.
		/// </summary>
		public ParticleSystem PopParticles;
		public ParticleSystem ExpireParticles;
		/// <summary>
		/// The triggers are not written as object references; each one is handled by calling its
		/// own Unity_Serialize or Unity_Deserialize on the shared stream.
		/// </summary>
		public FabricAudioEventTrigger PopAudioEvent;
		public FabricAudioEventTrigger ExpireAudioEvent;

		#region Unity_Methods
		public override void Unity_Serialize()
		{
			// This order is the stream layout: adding, removing or reordering a field needs the
			// same change in Unity_Deserialize, or every later read takes the wrong bytes.
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.PopUpRadius);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.RotationPeriodCurve);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.PopCurve);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.PopScaleCurve);
 			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.PopParticles);
 			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.ExpireParticles);
			// Audio triggers are created if missing so that Serialize and Deserialize always
			// handle both and keep the stream layout intact.
			if (this.PopAudioEvent == null) { this.PopAudioEvent = new FabricAudioEventTrigger(null); }
			this.PopAudioEvent.Unity_Serialize();
			if (this.ExpireAudioEvent == null) { this.ExpireAudioEvent = new FabricAudioEventTrigger(null); }
			this.ExpireAudioEvent.Unity_Serialize();
		}

		public override void Unity_Deserialize()
		{
			this.PopUpRadius = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
			// The as casts give null instead of throwing if the stored value is not of the
			// expected type.
			this.RotationPeriodCurve = UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as UnityEngine.AnimationCurve;
			this.PopCurve = UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as UnityEngine.AnimationCurve;
			this.PopScaleCurve = UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as UnityEngine.AnimationCurve;
 			this.PopParticles = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.ParticleSystem;
 			this.ExpireParticles = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.ParticleSystem;
			// Deserialize creates missing triggers first because each trigger reads its own fields
			// from the stream in place.
			if (this.PopAudioEvent == null) { this.PopAudioEvent = new FabricAudioEventTrigger(null); }
			this.PopAudioEvent.Unity_Deserialize();
			if (this.ExpireAudioEvent == null) { this.ExpireAudioEvent = new FabricAudioEventTrigger(null); }
			this.ExpireAudioEvent.Unity_Deserialize();
		}

		public override void Unity_RemapPPtrs()
		{
			// Unassigned references are skipped, so a null particle field stays null after
			// remapping.
			if (this.PopParticles != null)
			{
				this.PopParticles = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.PopParticles) as UnityEngine.ParticleSystem;
			}
			if (this.ExpireParticles != null)
			{
				this.ExpireParticles = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.ExpireParticles) as UnityEngine.ParticleSystem;
			}
			// Unlike the serialize paths, no trigger is created here; a null trigger is simply
			// left out.
			if (this.PopAudioEvent != null) { this.PopAudioEvent.Unity_RemapPPtrs(); }
			if (this.ExpireAudioEvent != null) { this.ExpireAudioEvent.Unity_RemapPPtrs(); }
		}
		#endregion
		
		#region RSC_Constructors
		public PoppingPickupData() { }
		protected internal PoppingPickupData(UIntPtr dummy) : base(dummy) { }
		/// <summary>
		/// Each Invoke method ignores args, calls one instance method and returns the constant -1
		/// whatever that method does.
		/// </summary>
		public static unsafe long InvokeUnityDeserialize(long instance, long* args)
		{
			PoppingPickupData @this = (PoppingPickupData) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_Deserialize();
			return -1;
		}

		public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
		{
			PoppingPickupData @this = (PoppingPickupData) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_RemapPPtrs();
			return -1;
		}

		public static unsafe long InvokeUnitySerialize(long instance, long* args)
		{
			PoppingPickupData @this = (PoppingPickupData) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_Serialize();
			return -1;
		}
		#endregion
	}
}
