/*
 * Holds the settings shared by pickups of one kind: grab radius, audio triggers, particle prefabs,
 * refusal scale curve and the destroy flag. Unity_Serialize writes fields in a fixed order that
 * differs from their declaration order, and Unity_Deserialize reads them back in the same order,
 * so the two must be changed together. The audio triggers are written inline through their own
 * methods rather than as object references, so a null trigger is replaced with an empty one before
 * writing or reading.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Tentacles2Touch
{
	public class BasePickupData : ScriptableObject, IUnitySerializable
	{
		public string PickupType = string.Empty;
		/// <summary>
		/// Base range; BasePickup adds its extra radius and the score settings' coin range to this.
		/// </summary>
		public float GrabRadius;
		public FabricAudioEventTrigger AudioEvent_pickupStartMoving;
		public FabricAudioEventTrigger AudioEvent_pickupEnterLemmy;
		public ParticleSystem Particles_pickupStartMoving;
		public ParticleSystem Particles_pickupEnterLemmy;
		/// <summary>
		/// Its last key's time sets the reaction length, and its values are used as a uniform
		/// scale.
		/// </summary>
		public AnimationCurve CantPickupReactionScaleCurve;
		public FabricAudioEventTrigger AudioEvent_cantPickupEvent;
		public ParticleSystem CantPickupParticles;
		/// <summary>
		/// When false, the object remains after pickup.
		/// </summary>
		public bool DestroyOnPickup = true;

		public override void Unity_Serialize()
		{
			SerializedStateWriter.Instance.WriteString(PickupType);
			// Creating an empty trigger ensures its data is always written, keeping the stream
			// layout fixed.
			if (AudioEvent_pickupStartMoving == null)
			{
				AudioEvent_pickupStartMoving = new FabricAudioEventTrigger(null);
			}
			AudioEvent_pickupStartMoving.Unity_Serialize();
			if (AudioEvent_pickupEnterLemmy == null)
			{
				AudioEvent_pickupEnterLemmy = new FabricAudioEventTrigger(null);
			}
			AudioEvent_pickupEnterLemmy.Unity_Serialize();
			SerializedStateWriter.Instance.WriteUnityEngineObject(Particles_pickupStartMoving);
			SerializedStateWriter.Instance.WriteUnityEngineObject(Particles_pickupEnterLemmy);
			SerializedStateWriter.Instance.WriteAnimationCurve(CantPickupReactionScaleCurve);
			if (AudioEvent_cantPickupEvent == null)
			{
				AudioEvent_cantPickupEvent = new FabricAudioEventTrigger(null);
			}
			AudioEvent_cantPickupEvent.Unity_Serialize();
			SerializedStateWriter.Instance.WriteUnityEngineObject(CantPickupParticles);
			SerializedStateWriter.Instance.WriteSingle(GrabRadius);
			SerializedStateWriter.Instance.WriteBoolean(DestroyOnPickup);
			// Realigns the stream after the boolean; the reader calls Align at the same point.
			SerializedStateWriter.Instance.Align();
		}

		public override void Unity_Deserialize()
		{
			PickupType = (SerializedStateReader.Instance.ReadString() as string);
			// Gives the trigger an instance to read its inline data into.
			if (AudioEvent_pickupStartMoving == null)
			{
				AudioEvent_pickupStartMoving = new FabricAudioEventTrigger(null);
			}
			AudioEvent_pickupStartMoving.Unity_Deserialize();
			if (AudioEvent_pickupEnterLemmy == null)
			{
				AudioEvent_pickupEnterLemmy = new FabricAudioEventTrigger(null);
			}
			AudioEvent_pickupEnterLemmy.Unity_Deserialize();
			Particles_pickupStartMoving = (SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem);
			Particles_pickupEnterLemmy = (SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem);
			CantPickupReactionScaleCurve = (SerializedStateReader.Instance.ReadAnimationCurve() as AnimationCurve);
			if (AudioEvent_cantPickupEvent == null)
			{
				AudioEvent_cantPickupEvent = new FabricAudioEventTrigger(null);
			}
			AudioEvent_cantPickupEvent.Unity_Deserialize();
			CantPickupParticles = (SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem);
			GrabRadius = SerializedStateReader.Instance.ReadSingle();
			DestroyOnPickup = SerializedStateReader.Instance.ReadBoolean();
			SerializedStateReader.Instance.Align();
		}

		/// <summary>
		/// The nested triggers remap their own references; the particle prefabs are swapped
		/// directly, while the string, radius, curve and flag hold no object references.
		/// </summary>
		public override void Unity_RemapPPtrs()
		{
			if (AudioEvent_pickupStartMoving != null)
			{
				AudioEvent_pickupStartMoving.Unity_RemapPPtrs();
			}
			if (AudioEvent_pickupEnterLemmy != null)
			{
				AudioEvent_pickupEnterLemmy.Unity_RemapPPtrs();
			}
			if (Particles_pickupStartMoving != null)
			{
				Particles_pickupStartMoving = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(Particles_pickupStartMoving) as ParticleSystem);
			}
			if (Particles_pickupEnterLemmy != null)
			{
				Particles_pickupEnterLemmy = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(Particles_pickupEnterLemmy) as ParticleSystem);
			}
			if (AudioEvent_cantPickupEvent != null)
			{
				AudioEvent_cantPickupEvent.Unity_RemapPPtrs();
			}
			if (CantPickupParticles != null)
			{
				CantPickupParticles = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(CantPickupParticles) as ParticleSystem);
			}
		}
	}
}
