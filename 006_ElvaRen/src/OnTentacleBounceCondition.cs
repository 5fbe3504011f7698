using UnityEngine;
using UnityEngine.Serialization;
using Pathfinding;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Tentacles2Touch.Actions;

public class OnTentacleBounceCondition : BaseCondition
{
		/// <summary>
		/// The tip argument is ignored; any bounce marks the objective met.
		/// </summary>
		void OnTentacleBounce(GameObject tip)
		{
				SetConditionStatus(true);
		}

		override public void Unity_Serialize()
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
		}

		override public void Unity_Deserialize()
		{
			resetOnLateUpdateAfter = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		}

		override public void Unity_RemapPPtrs()
		{
		}
}
