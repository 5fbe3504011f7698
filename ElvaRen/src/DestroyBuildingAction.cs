/*
 * On activation, logs two messages, pushes every rigidbody within 30 units on the Default layer
 * away from this object, then deactivates this object.
 */
using UnityEngine;

public class DestroyBuildingAction : BaseAction
{
	protected override void DoOnActivate () {
		Debug.Log("BAM");
		base.DoOnActivate();
		Debug.Log("SMASH!");
		Collider[] nearby = Physics.OverlapSphere( transform.position, 30f, 1 << LayerMask.NameToLayer( "Default" ) );

		foreach( Collider collider in nearby ) {
			if( collider.rigidbody != null ) {
				collider.rigidbody.AddExplosionForce( 10000f, transform.position, 200f );
			}
		}

		gameObject.SetActive(false);
	}
}
