/*
 * Mirrors the component's enabled state into the condition: enabling sets it true and disabling
 * sets it false, each after the base handler runs.
 */
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Check if the gameobject is enabled
/// </summary>
public class EnableGameObjectCondition : BaseCondition
{

    protected override void OnEnable()
    {
		base.OnEnable();
		SetConditionStatus(true);
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		SetConditionStatus(false);
	}
	
	#region IUnitySerializable implementation
	public override void Unity_Serialize()
	{
		// Only the base reset delay is stored, and Unity_Deserialize reads it back in the same
		// order.
		SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
	}

	public override void Unity_Deserialize()
	{
		resetOnLateUpdateAfter = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
	}
	#endregion
}
