/*
 * Holds four text settings for one ad unit and moves them through the shared serialized state
 * writer and reader. Unity_Deserialize reads the strings back in the same order that
 * Unity_Serialize writes them, so both methods must change together. No object references are
 * held, so there is nothing to remap.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System;

namespace Assets.Code.Tentacles2Touch.Advertising
{
	[Serializable]
	public class AdUnit : UnityEngine.IUnitySerializable
	{
		public string Language;
		public string Id;
		public string RewardId;
		public string PrimaryScritptingCode;  

        /// <summary>
        /// Field order here is the stored layout; reordering or inserting a write without matching
        /// Unity_Deserialize shifts every later string into the wrong field.
        /// </summary>
        virtual public void Unity_Serialize()
        {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(Language);
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(Id);
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(RewardId);
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(PrimaryScritptingCode);
        }

        virtual public void Unity_Deserialize()
        {
            Language = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
            Id = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
            RewardId = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
            PrimaryScritptingCode = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        }

        /// <summary>
        /// Left empty because every field is a string, with no object reference that could need
        /// replacing.
        /// </summary>
        virtual public void Unity_RemapPPtrs()
        {
        }
    }
}
