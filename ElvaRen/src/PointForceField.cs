/*
 * A force field centred on its transform: the Direction setting picks the push direction, and the
 * magnitude is forceCurve sampled at distance over radius, times force.
 */
using UnityEngine;

public class PointForceField : BaseForceField
{
	public float radius = 10.0f;
	public AnimationCurve forceCurve;
	public float force = 100.0f;
	public bool effectiveOutsideRadius = false;
	


	public enum Direction
	{
		towardsCenter,
		awayFromCenter,
		alongZ,
		awayFromCenterXY
	}
	public Direction direction;

	public override bool InsideField(Vector3 position)
	{
		if(effectiveOutsideRadius)
			return true;
		return (position - transform.position).sqrMagnitude <= radius.Squared();
	}

	public override FieldForce GetForce(Vector3 position)
	{
		FieldForce f = new FieldForce();
		Vector3 d = position - transform.position;
		switch(direction)
		{
		case Direction.towardsCenter :
			f.direction = -d.normalized;
			break;
		case Direction.awayFromCenter :
			f.direction = d.normalized;
			break;
		case Direction.alongZ :
			f.direction = transform.forward;
			break;
		case Direction.awayFromCenterXY :
			Vector3 tmp = d.normalized;

			// The outward direction is moved into the field's local space, its local y is dropped
			// and it is renormalized, so the push lies in the local XZ plane once it is converted
			// back to world space.
			tmp = transform.InverseTransformDirection(tmp);
			tmp.y = 0.0f;
			tmp.Normalize();
			f.direction = transform.TransformDirection(tmp);
			break;
		}


		// The curve input is normalized distance; for example, 5 units from a field of radius 10
		// samples the curve at 0.5. Speed and weight are left at zero.
		f.force = forceCurve.Evaluate(d.magnitude/radius)*force;
		return f;
	}
}
