/*
 * Detects Lemmy passing through this object: the side of its local XY plane is recorded on entry,
 * and leaving from the opposite side sets the condition.
 */
using UnityEngine;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

public class ConditionLemmyPassThroughHole : BaseCondition {

	private float 	locaZPositionSignOnEnter = 0.0f;
	private bool	lemmyInCollider = false;
	
	protected override void Start()
	{
		base.Start();
		MessageSystem.Register<LemmyDeath>(OnLemmyDeath, this);
	}
	
	private void OnLemmyDeath(LemmyDeath message)
	{
		// Clearing the flag on death lets the next entry record a fresh side.
		lemmyInCollider = false;
	}
	
	private void TriggeredByLemmyEnter(Collider collider)
	{
		if (lemmyInCollider) return;
		
		lemmyInCollider = true;
		
		locaZPositionSignOnEnter = Mathf.Sign(this.transform.InverseTransformPoint(
			Lemmy.Instance.transform.position).z);
	}
	
	private void TriggeredByLemmyExit(Collider collider)
	{
		if (!lemmyInCollider) return;
		
		float 	sign = Mathf.Sign(this.transform.InverseTransformPoint(
			Lemmy.Instance.transform.position).z);
		// Entering at local z -0.3 gives -1 and exiting at z 0.4 gives 1, so differing signs mean
		// a full pass rather than backing out.
		if (sign != locaZPositionSignOnEnter)
		{
			SetConditionStatus(true);
		}
		lemmyInCollider = false;
	}
}
