/*
 * Defines framework message types for audio volume: SetMusicVolume and SetSFXVolume carry a
 * requested level, MusicVolumeChanged and SoundVolumeChanged carry the resulting level, and
 * UpdateVolumeSettings carries no data.
 */
using UnityEngine;

namespace ElvaRen.Messages.Fabric
{
	public struct VolumeMessages
	{		
		public struct SetMusicVolume : Framework.Message
		{
			public readonly float Volume;

			public SetMusicVolume(float volume)
			{
				this.Volume = volume;
			}
		}
		
		public struct SetSFXVolume : Framework.Message
		{
			public readonly float Volume;

			public SetSFXVolume(float volume)
			{
				this.Volume = volume;
			}
		}
		
		public struct MusicVolumeChanged : Framework.Message
		{
			public readonly float NewVolume;
			
			public MusicVolumeChanged(float newVolume)
			{
				this.NewVolume = newVolume;
			}
		}
		
		public struct SoundVolumeChanged : Framework.Message
		{
			public readonly float NewVolume;
			
			public SoundVolumeChanged(float newVolume)
			{
				this.NewVolume = newVolume;
			}
		}
		/// <summary>
		/// Has no fields, so the message type alone carries the meaning.
		/// </summary>
		public struct UpdateVolumeSettings : Framework.Message
		{
		}
	}
}
