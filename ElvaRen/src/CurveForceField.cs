using System;
using UnityEngine;

/// <summary>
/// A current along a path: within radius of the path it pushes along the path's forward
/// direction at the nearest point. It pushes only while forceActive, which level actions switch.
/// </summary>
public class CurveForceField : BaseForceField
{
	public CurveNodePath path;
	public bool forceActive = true;
	public float radius = 10f;
	public float force = 100f;
	public float speed = 1f;
	public float weight = 1f;

	public CurveForceField()
	{
	}

	public override bool InsideField(Vector3 position)
	{
		if (!forceActive || path == null)
		{
			return false;
		}
		Vector3 onPath = path.PositionOnPath(path.GetClosestPathPosition(position));
		return (position - onPath).sqrMagnitude <= radius * radius;
	}

	public override FieldForce GetForce(Vector3 position)
	{
		if (!InsideField(position))
		{
			return FieldForce.zero;
		}
		Vector3 direction = path.ForwardVectorOnPath(path.GetClosestPathPosition(position));
		return new FieldForce(direction.normalized, speed, force, weight);
	}

	protected internal CurveForceField(UIntPtr dummy) : base(dummy)
	{
	}
}
