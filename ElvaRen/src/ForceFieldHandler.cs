/*
 * A scene-wide singleton that keeps a list of force fields and answers queries at a position by
 * folding each field's sample together with FieldForce addition. GetRippleForce does the same but
 * only counts fields whose addRipples flag is set.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaRen.Framework;
public class ForceFieldHandler : MonoSingleton<ForceFieldHandler>
{
	public ForceFieldHandler()
	{
	}

	protected internal ForceFieldHandler(System.UIntPtr dummy) : base(dummy)
	{
	}

	public readonly List<BaseForceField> allForceFields = new List<BaseForceField>();

	// Use this for initialization
	protected override void Awake ()
	{
		base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	public FieldForce GetForce(Vector3 position)
	{
		// The fold starts from the zero-weight sample, so an empty list yields FieldForce.zero and
		// the first field's sample passes through as it is. Later samples are blended by whatever
		// weights the fields supply.
		FieldForce force = FieldForce.zero;
		for(int i = 0; i < allForceFields.Count; i++)
		{
			FieldForce f = allForceFields[i].GetForce(position);
			force += f;
		}
		return force;
	}

	public FieldForce GetRippleForce(Vector3 position)
	{
		FieldForce force = FieldForce.zero;
		for(int i = 0; i < allForceFields.Count; i++)
		{
			if(allForceFields[i].addRipples)
			{
				FieldForce f = allForceFields[i].GetForce(position);
				force += f;
			}
		}
		return force;
	}
}
