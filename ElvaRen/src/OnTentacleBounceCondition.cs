/*
 * Sets its objective met whenever OnTentacleBounce is called and never clears it; only the
 * inherited resetOnLateUpdateAfter is saved and restored.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;

public class OnTentacleBounceCondition : BaseCondition
{
	public OnTentacleBounceCondition()
	{
	}

	protected internal OnTentacleBounceCondition(System.UIntPtr dummy) : base(dummy)
	{
	}

		/// <summary>
		/// The tip argument is ignored; any bounce marks the objective met.
		/// </summary>
		void OnTentacleBounce(GameObject tip)
		{
				SetConditionStatus(true);
		}

		/// <summary>
		/// Writes exactly one float, so Unity_Deserialize must read back exactly one float to stay
		/// in step.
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
