/*
 * Describes a force sample by its direction, speed, magnitude and a weight, and blends samples
 * with the + operator.
 */
using UnityEngine;

public struct FieldForce
{
	public Vector3 direction;
	public float speed;
	public float force;
	public float weight;


    public FieldForce(Vector3 direction, float speed, float force, float weight)
    {
		this.direction = direction;
		this.speed = speed;
		this.force = force;
		this.weight = weight;
	}

	public static FieldForce zero
	{
		get
		{
			return new FieldForce(Vector3.zero, 0.0f, 0.0f, 0.0f );
		}
	}

	public void DebugDrawFrom(Vector3 position)
	{
		Debug.DrawRay(position, direction.normalized * force, Color.white);
	}

	public static FieldForce operator +(FieldForce f1, FieldForce f2)
	{
		// A zero weight marks an empty sample, so adding FieldForce.zero to any sample returns
		// that sample unchanged.
		if(f1.weight == 0.0f)
			return f2;
		if(f2.weight == 0.0f)
			return f1;

		float sumWeight = f1.weight + f2.weight;
		// The direction is the normalized weighted sum of direction times speed times force, speed
		// and force are averaged by weight, and the weights add up; for example, weights 1 and 3
		// with forces 10 and 2 give force (10+6)/4 = 4 and weight 4.
		return new FieldForce(((f1.weight*f1.direction*f1.speed*f1.force + f2.weight*f2.direction*f2.speed*f2.force)/sumWeight).normalized,
							  (f1.weight*f1.speed+f2.weight*f2.speed)/sumWeight,
							  (f1.weight*f1.force+f2.weight*f2.force)/sumWeight,
							  sumWeight);
	}
}
