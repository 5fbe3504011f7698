/*
 * Pairs a track name with an AudioComponent and the tier from which the track is available.
 * Serialization writes the three fields in the same order that deserialization reads them.
 */
using System;
using Fabric;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Tentacles2Touch
{
	[Serializable]
	public class MusicEntry : IUnitySerializable
	{
		public MusicEntry() { }
		protected internal MusicEntry(System.UIntPtr dummy) { }
		public string TrackName;
		
		public AudioComponent AudioComponent;
		
		public int AvailableFromTier;

		public virtual void Unity_Serialize()
		{
			SerializedStateWriter.Instance.WriteString(TrackName);
			SerializedStateWriter.Instance.WriteUnityEngineObject(AudioComponent);
			SerializedStateWriter.Instance.WriteInt32(AvailableFromTier);
		}

		public virtual void Unity_Deserialize()
		{
			TrackName = (SerializedStateReader.Instance.ReadString() as string);
			AudioComponent = (SerializedStateReader.Instance.ReadUnityEngineObject() as AudioComponent);
			AvailableFromTier = SerializedStateReader.Instance.ReadInt32();
		}

		/// <summary>
		/// Only the component is an object reference, so it is the only field remapped.
		/// </summary>
		public virtual void Unity_RemapPPtrs()
		{
			if (AudioComponent != null)
			{
				AudioComponent = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(AudioComponent) as AudioComponent);
			}
		}
	}
}
