/*
 * Becomes true when its TriggeredByLemmyEnter method runs; it has no other trigger. Its serialized
 * state is only the inherited resetOnLateUpdateAfter value.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;

public class LemmyEnterTriggerCondition : BaseCondition
{
	public LemmyEnterTriggerCondition()
	{
	}

	protected internal LemmyEnterTriggerCondition(System.UIntPtr dummy) : base(dummy)
	{
	}

		void TriggeredByLemmyEnter()
		{
				SetConditionStatus(true);
		}
	
		/// <summary>
		/// Only the inherited field is stored; Unity_Deserialize reads exactly that one value back.
		/// </summary>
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
