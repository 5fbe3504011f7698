/*
 * Sets the condition once Lemmy is within distance of this object, comparing squared lengths; the
 * default 50 means within 50 units, inclusive.
 */
using UnityEngine;

public class LemmyDistanceCondition : BaseCondition
{
	public LemmyDistanceCondition()
	{
	}

	protected internal LemmyDistanceCondition(System.UIntPtr dummy) : base(dummy)
	{
	}

	[SerializeField]
	protected float	distance = 50.0f;

	protected override void UpdateCondition(float deltaTime)
	{
		if ((Lemmy.Instance.transform.position - this.transform.position).sqrMagnitude <= distance * distance)
		{
			SetConditionStatus(true);
		}
	}

}
