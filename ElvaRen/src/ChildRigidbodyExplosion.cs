using UnityEngine;

/// <summary>
/// Applies explosion forces to rigidbodies within a radius of a position.
/// </summary>
public class ChildRigidbodyExplosion : MonoBehaviour
{
	public static void Explode (GameObject parent, Vector3 position, Vector3 direction, float radius, float radiusForce)
	{
		Explode( parent.GetComponentsInChildren<Rigidbody>(), position, direction, radius, radiusForce);
	}
	
	public static void Explode (Rigidbody[] rigidbodies, Vector3 position, Vector3 direction, float radius, float radiusForce)
	{
		foreach (Rigidbody rigidbody in rigidbodies)
		{
			Explode( rigidbody, position, direction, radius, radiusForce);
		}	
	}

	/// <summary>
	/// Pieces outside the radius are left alone; force falls off with squared distance.
	/// </summary>
	public static void Explode (Rigidbody rigidbody, Vector3 position, Vector3 direction, float radius, float radiusForcePower)
	{
		Vector3 shipToSelfPos = rigidbody.transform.position - position;
		float sqrDist = shipToSelfPos.sqrMagnitude;
		
		if(sqrDist > radius * radius) {
			//This piece is too far away from explosion
			return;
		}
		
		//This piece was in range. 1 at the center, 0 at the edge of the radius.
		float distCoef = (radius * radius - sqrDist) / (radius * radius);
		
		Vector3 radialForceVec = distCoef * radiusForcePower * shipToSelfPos.normalized;	//Radial force pointing away from the explosion
		Vector3 dirForceVec = distCoef * direction;	//Force along the explosion direction
		
		rigidbody.AddForce(radialForceVec, ForceMode.VelocityChange);
		// Random spin of 200 on every piece in range, whatever its distance.
		rigidbody.AddTorque(Random.onUnitSphere * 200, ForceMode.VelocityChange);
		rigidbody.AddForce(dirForceVec, ForceMode.VelocityChange);
	}
}
