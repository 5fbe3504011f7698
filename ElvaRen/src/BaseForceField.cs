using System;
using UnityEngine;

/// <summary>
/// A field that pushes things inside it. While enabled it is listed in ForceFieldHandler, which
/// blends the forces of all listed fields at a position; addRipples also puts it in the ripple
/// blend.
/// </summary>
public abstract class BaseForceField : MonoBehaviour
{
	public bool addRipples;

	public BaseForceField()
	{
	}

	public abstract bool InsideField(Vector3 position);

	public abstract FieldForce GetForce(Vector3 position);

	protected virtual void OnEnable()
	{
		ForceFieldHandler.Instance.allForceFields.Add(this);
	}

	protected virtual void OnDisable()
	{
		if (ForceFieldHandler.IsLoaded)
		{
			ForceFieldHandler.Instance.allForceFields.Remove(this);
		}
	}

	protected internal BaseForceField(UIntPtr dummy) : base(dummy)
	{
	}
}
