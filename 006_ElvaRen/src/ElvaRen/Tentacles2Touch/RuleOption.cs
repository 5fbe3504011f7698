using UnityEngine;

namespace ElvaRen.Tentacles2Touch {

	[System.Serializable]
	public class RuleOption {

		public string	Name;
		/// <summary>
		/// Relative weight for picking this option; Value1 is matched against item rarity.
		/// </summary>
		public float	Chance;
		public float	Value1;
		public float	Value2;
	}

}
