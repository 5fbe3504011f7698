/*
 * Each frame, turns the turret toward Lemmy and raycasts forward from three units ahead of it. The
 * cannon fires only when the first hit is Lemmy within range and more than fireRate seconds have
 * passed since the last shot. The tank destroys itself on enemy death.
 */
using UnityEngine;

public class ShootingTank : MonoBehaviour
{
	public Transform turret;

	public BaseCannon cannon;

	public float range = 100;

	public float fireRate = 1f;
	public float timeOfLastShot;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		turret.LookAt(Lemmy.Instance.transform);

		RaycastHit hit;
		if (Physics.Raycast(turret.position + turret.TransformDirection(Vector3.forward * 3), turret.TransformDirection(Vector3.forward), out hit))
		{
			if (hit.collider == Lemmy.Instance.collider && Time.time - timeOfLastShot > fireRate && hit.distance < range)
			{
				cannon.Fire();
				timeOfLastShot = Time.time;
			}
		}
	}

	void OnEnemyDeath()
	{
		Destroy(gameObject);
	}
}
