using UnityEngine;

public class AtPositionCondition : BaseCondition 
{
	public Transform trackedObject;
	public Vector3 targetPosition;
	public bool		useLocalPosition = true;
	public float	errorMargin = 0.5f;
	
	protected override void UpdateCondition (float deltaTime)
	{
		// Compares squared lengths to skip a square root; the 0.5 default means within 0.5 units.
		// Local position is always used here.
		if ((trackedObject.localPosition - targetPosition).sqrMagnitude < (errorMargin*errorMargin))
		{
			SetConditionStatus(true);
		}
	}
}
