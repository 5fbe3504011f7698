/*
 * On each physics step, samples the blended field force at this object's position and stores it,
 * unless receiveForce is off.
 */
using UnityEngine;
using ElvaRen.Framework;
public class ForceReceiver : MonoBehaviour
{
	public ForceReceiver()
	{
	}

	protected internal ForceReceiver(System.UIntPtr dummy) : base(dummy)
	{
	}

	public FieldForce force = new FieldForce();

	public bool receiveForce = true;

	void FixedUpdate ()
	{
		if(!receiveForce)
			return;
		force = ForceFieldHandler.Instance.GetForce(transform.position);
		// Only a positive magnitude is applied to the rigidbody, scaled by the fixed timestep.
		if(force.force > 0.0f && rigidbody != null)
		{
			rigidbody.AddForce(force.direction*force.force*Time.fixedDeltaTime);
		}
	}
}
