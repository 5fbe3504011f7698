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
		// Local or world position is used according to useLocalPosition.
		if (((useLocalPosition ? trackedObject.localPosition : trackedObject.position) - targetPosition).sqrMagnitude < (errorMargin*errorMargin))
		{
			SetConditionStatus(true);
		}
	}
}
