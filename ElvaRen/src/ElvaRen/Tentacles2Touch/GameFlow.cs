/*
 * Holds the current sprint data and a pitstop exit counter as static values shared game-wide, and
 * its serialization hooks do nothing.
 */
using UnityEngine;

namespace ElvaRen.Tentacles2Touch 
{
	public class GameFlow : MonoBehaviour, IUnitySerializable {

		public	static	LevelSections.SprintData currentSprint				= null;
				public	static	int	PitstopExitCounter;
		#region Unity Serialization
		public override void Unity_Serialize() {

		}
		
		public override void Unity_Deserialize() {
			

		}

		public override void Unity_RemapPPtrs() {

		}
		#endregion
	}
}
