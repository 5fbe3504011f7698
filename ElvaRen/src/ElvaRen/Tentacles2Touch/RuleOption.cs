/*
 * Holds one named option with a weight and two float values, and writes and reads its fields in a
 * fixed order through Unity's serialized state writer and reader.
 */
using UnityEngine;

namespace ElvaRen.Tentacles2Touch {

	[System.Serializable]
	public class RuleOption : IUnitySerializable {
		public RuleOption() { }
		protected internal RuleOption(System.UIntPtr dummy) { }

		public string	Name;
		/// <summary>
		/// Relative weight for picking this option; Value1 is matched against item rarity.
		/// </summary>
		public float	Chance;
		public float	Value1;
		public float	Value2;

		public void Unity_Serialize() {
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(Name);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(Chance);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(Value1);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(Value2);
		}

		/// <summary>
		/// Reads the fields in the same order that Unity_Serialize writes them, so reordering
		/// either method alone would put values into the wrong fields.
		/// </summary>
		public void Unity_Deserialize() {
			Name = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
			Chance = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
			Value1 = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
			Value2 = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		}

		/// <summary>
		/// Left empty because every field is a string or a float, with no object references to
		/// remap.
		/// </summary>
		public void Unity_RemapPPtrs() {
		}
	}

}
