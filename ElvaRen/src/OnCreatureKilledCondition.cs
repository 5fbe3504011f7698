/*
 * Becomes true when its OnEnemyDeath method runs and never sets itself false. Only the inherited
 * resetOnLateUpdateAfter value is serialized.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;

public class OnCreatureKilledCondition : BaseCondition
{
	public OnCreatureKilledCondition()
	{
	}

	protected internal OnCreatureKilledCondition(System.UIntPtr dummy) : base(dummy)
	{
	}

		/// <summary>
		/// Takes no arguments, so any call counts, no matter which enemy died.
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
