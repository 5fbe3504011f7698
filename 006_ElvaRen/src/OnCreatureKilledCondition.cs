using UnityEngine;
using UnityEngine.Serialization;
using Pathfinding;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Tentacles2Touch.Actions;

public class OnCreatureKilledCondition : BaseCondition
{
		/// <summary>
		/// Any call marks the objective met; the status is never set back to false here.
		/// </summary>
		void OnEnemyDeath()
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
