using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WaveChild
{
	public WaveChild()
	{
	}

	// The the time the wave was activated / hit a given segment of the seaweed
	float currentTime = float.MaxValue;
	// the total time the wave hits a given segment of the seaweed
	float totalDuration = 0;
	// the animation curve to follow
	AnimationCurve curve;	
	// the distance from the ShockWave object that this wavechild sits at
	public float Distance {get; private set;}
	
	// whether the wave has been activated
	public bool HasBeenActivated{get{return totalDuration > 0;}}
	// whether the wave is currently moving up or down
	public bool IsActive{get{return currentTime <= totalDuration && HasBeenActivated;}}
	// the transform of this child
	public Transform Transform{get; private set;}
	
	/// <summary>
	/// Needs a first child and a parent; Distance is measured from the first child to the
	/// ShockWave.
	/// </summary>
	public WaveChild(Transform transform)
	{
		Transform = transform;
		Distance = (transform.GetChild(0).position - transform.parent.position).magnitude;
		// Segments stay hidden until the wave reaches them.
		Visible = false;
	}
	
	public void Trigger(AnimationCurve curve, float duration)
	{
		this.curve = curve;
		totalDuration = duration;
		currentTime = 0;
		Visible = true;
	}
	
	public void Update(float deltaTime)
	{
		// handle the current animation
		if (currentTime <= totalDuration)
		{
			// update the heigh
			var pos = Transform.localPosition;
			// Normalised time 0..1 scales the curve by 10, so a curve peak of 1 lifts the segment
			// 10 units.
			pos.y = curve.Evaluate(currentTime/totalDuration) * 10;
			Transform.localPosition = pos;
			
			// update the clock
			currentTime += deltaTime;
			
			if (currentTime > totalDuration)
			{
				curve = null;
				Visible = false;
				// MaxValue keeps IsActive false, so this segment stops updating until triggered
				// again.
				currentTime = float.MaxValue;
			}
		}
	}
	
	public void Reset()
	{
		// Only clears activation; the next Fire lets this segment be triggered once more.
		totalDuration = 0;
	}
	
	public bool Visible
	{
		set
		{
			var meshes = Transform.GetComponentsInChildren<MeshRenderer>();
			foreach (var mesh in meshes)
			{
				mesh.enabled = value;
			}
		}
	}
}

//The idea behind this object is to apply to all tentales of the boss, when they fire. It will cause them to shoot up, wait a bit, and then go back down. 
//It travels at a fixed distance per second, so no "time" equivalent is necessary 
[RequireComponent(typeof(AudioSource))]
public class ShockWave : MonoBehaviour 
{
	//the distance the wave has travelled
	float currentDistance;
	//how many units/second the wave will visit
	float speed;
	
	//how long will it take for the spike to rise and fall again?
	public float spikeDuration = 1;
	//the ANimation Curve to apply whenever the spike goes off.
	public AnimationCurve curve;
	
	//the segments of the shockwave
	List<WaveChild> waves = new List<WaveChild>();
	
	//the total distance the object is tasked with traveling
	float totalDistance = -1;
	
	SphereCollider tentacleStopperSphere;
	public int tentacleStopingLayer;
	
	void Awake()
	{
		foreach(Transform child in transform)
		{
			waves.Add(new WaveChild(child));
		}
		// Added at runtime, so each ShockWave gets its own sphere; its radius tracks the wave
		// front.
		tentacleStopperSphere = gameObject.AddComponent<SphereCollider>();
		
		var tentacleReleaseTrigger = gameObject.AddComponent<TentacleReleaseTrigger>();
		tentacleReleaseTrigger.ReleaseOnStay = true;
		
	}
	
	/// <summary>
	/// Segments closer than startDistance trigger on the first frame, since the wave starts past
	/// them.
	/// </summary>
	public void Fire(float speed, float distance, float startDistance)
	{
		// this is where the seaweed will stop extending
		totalDistance = distance + startDistance; 
		// this is where they wave will start
		currentDistance = startDistance; 
		this.speed = speed;
		// reset each wave child
		foreach(WaveChild child in waves)
		{
			child.Reset();
		}
	}
	
	void Update()
	{
		// totalDistance stays -1 until Fire, so nothing moves before the first shot.
		if (totalDistance > 0)
		{
			// Checked before advancing, so the frame that crosses totalDistance can still trigger
			// segments.
			bool hasFinishedTravel = currentDistance > totalDistance;
			// increment the current distance
			currentDistance += Time.deltaTime * speed;
			
			foreach(WaveChild child in waves)
			{
				if (!hasFinishedTravel && !child.HasBeenActivated 
				    && currentDistance > child.Distance)
				{
					child.Trigger(curve, spikeDuration);
				}
				// if its scripted to go do something, let it do it
				// such as going up and down
				if (child.IsActive)
				{
					// Runs after finishing too, so segments already rising complete their fall.
					child.Update(Time.deltaTime);
				}				
			}
			
			if (hasFinishedTravel)
			{
				// stop tentacles in their tracks
				tentacleStopperSphere.radius = 0.001f;
			}
			else
			{
				// update sphere that stops tentacles
				tentacleStopperSphere.radius = currentDistance;				
			}
		}
		
	}
}
