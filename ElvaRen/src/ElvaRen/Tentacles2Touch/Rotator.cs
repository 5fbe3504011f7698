/*
 * Spins a transform about one axis at a steady rate. RotatorBatcher calls BatchUpdate each frame
 * with a delta, which moves a timer within one period and turns it into an angle. That angle is
 * applied as the change since the last applied angle, so it adds to whatever rotation the
 * transform already has. Start records the initial local rotation, and Restart returns to it.
 */
using ElvaRen;
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	
	public class Rotator :  BatchedBehavior<RotatorBatcher, Rotator>
	{
		protected internal Rotator(System.UIntPtr dummy) : base(dummy) { }
		public Axis rotationAxis = Axis.Z;
		public Space axisSpace = Space.Self;
		public RotationDir rotationDir;
	
		public float period = 5f;
		public bool loop = true;
	
		public bool randomDirection = false;
		public float startRotationFraction = 0f;
	    public bool DoRotation = true;
		public bool useRealDeltaTime = false;
		
		public bool randomizeStart = false;
		float time;
		float rotationDegrees;
		Quaternion startRotation;
		/// <summary>
		/// Filled in Awake and used in place of the inherited property.
		/// </summary>
		Transform transform;
	
		public enum RotationDir {
			Clockwise,
			CounterClockwise,
			Random
		}
		
		
		
		protected override void OnEnable ()
		{
			base.OnEnable ();
		}

		protected override void OnDisable ()
		{
			base.OnDisable ();
		}
		
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
		}
		
		void Awake () {
			transform = base.transform;
			
		}

		void Start () {
			// get initial rotation
			startRotation = transform.localRotation;
			
			Restart();
		}
	
		public void Restart() {
			if (randomDirection || rotationDir == RotationDir.Random) {
				// Picking a direction here overwrites Random with a fixed one, so a later Restart
				// picks again only when randomDirection is set.
				rotationDir = ((Random.Range(0,2)==0)?RotationDir.Clockwise:RotationDir.CounterClockwise);
			}
				
			transform.localRotation = startRotation;
			if (randomizeStart) 
			{
				time = Random.Range(0, period);
			} else {
				time = startRotationFraction * period;
			}
		}

		//called from the Batcher
	    public void BatchUpdate(float deltaTime)
		{
			
			time += deltaTime;
				
			if (loop) {
				time %= period;
			} else {
				time = Mathf.Clamp(time, 0, period);
			}
			
			if (rotationDir == RotationDir.Clockwise) {
				// Example: with period 5 and time 1.25 the angle is 90 degrees; without loop the
				// angle stops at a full turn.
				SetRotation( 360.0f * (time/period));
			} else {
				SetRotation(-360.0f * (time/period));
			}
		}
		
		public void SetRotation(float degrees) {
			transform.Rotate(axisVector, degrees - rotationDegrees, axisSpace);
			rotationDegrees = degrees;
		}

		public Vector3 axisVector {
			get {
					switch(rotationAxis) {
					case Axis.X:
						return Vector3.right;
					case Axis.Y:
						return Vector3.up;
					case Axis.Z:
						return Vector3.forward;
					}
					return Vector3.zero;
			}
		}
	}
}
