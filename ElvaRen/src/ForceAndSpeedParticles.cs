/*
 * Sets SpeedParticles' emission rate every frame as a weighted sum of the distance moved since the
 * previous frame, the global gravity magnitude and a constant base.
 */
using UnityEngine;

public class ForceAndSpeedParticles : MonoBehaviour
{
	public ForceAndSpeedParticles()
	{
	}

	protected internal ForceAndSpeedParticles(System.UIntPtr dummy) : base(dummy)
	{
	}

	public float EmissionFromSpeed = 0.0f;
	public float EmissionFromForceOnLemmy = 0.0f;
	public float EmissionBase = 0.0f;
	public ParticleSystem SpeedParticles;
	/// <summary>
	/// Starts at the origin, so the first frame measures the distance from there.
	/// </summary>
	Vector3 lastPos = new Vector3();

	void Update ()
	{
		// Distance moved since the previous frame, not divided by deltaTime.
		float speed = (transform.position - lastPos).magnitude;
		
		SpeedParticles.emissionRate = EmissionFromSpeed*speed + EmissionFromForceOnLemmy*Physics.gravity.magnitude+EmissionBase;
		
		lastPos = transform.position;
	}
}
