/*
 * Sets the condition once per tick of status, then clears it.
 */
using UnityEngine;

public class DebugCondition : BaseCondition
{
	public bool status = false;

	protected override void UpdateCondition(float deltaTime)
	{
		if (status)
		{
			SetConditionStatus(true);
			status = false;
		}
	}
}
