/*
 * Spins its transform one full turn per data.period seconds about an axis and space taken from a
 * SmallRotatorData asset. SmallRotatorBatcher drives it by calling BatchUpdate. Restart, run from
 * Start, picks the starting time and a fixed direction. SetRotation applies only the change from
 * the last applied angle, so other rotations on the transform are kept.
 */
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class SmallRotator : BatchedBehavior<SmallRotatorBatcher, SmallRotator>
	{
		protected internal SmallRotator(System.UIntPtr dummy) : base(dummy) { }
		#region private variables

		[SerializeField]
		protected SmallRotatorData data;
				
		private Rotator.RotationDir rotationDir;
		
		private float time;
		private float rotationDegrees;
				
		//Optimization
		private Transform transform;
		/// <summary>
		/// Indexed by the integer value of Axis: entry 0 is the zero vector, and entries 1 to 3 are
		/// the unit X, Y and Z.
		/// </summary>
		private static readonly Vector3[] vectorArray = {Vector3.zero, Vector3.right, Vector3.up, Vector3.forward};

		protected override void OnEnable() { base.OnEnable(); }
		protected override void OnDisable() { base.OnDisable(); }
		protected override void OnDestroy() { base.OnDestroy(); }
		
		#endregion

		#region rotator parameter data accessors
		
		private Axis rotationAxis { get { return data.rotationAxis; } }
		private Vector3 axisVector { get { return vectorArray[(int)rotationAxis]; } }
		private Space axisSpace { get { return data.axisSpace; } }

		#endregion
		
		#region MonoBehaviour methods

		private void Awake()
		{
			// This field hides the inherited transform, so Awake must run before the first
			// SetRotation.
			transform = base.transform;
		}
		
		private void Start()
		{			
			Restart();
		}

		#endregion

		#region methods

		public void Restart()
		{
			if (data.randomizeStart)
				time = Random.Range(0.0f, data.period);
			else
				time = 0.0f;
			
			// The integer overload excludes its maximum, so it returns only 0 or 1, an even
			// choice.
			if (data.rotationDir == Rotator.RotationDir.Random)
				rotationDir = Random.Range(0,2) == 0 ? Rotator.RotationDir.Clockwise : Rotator.RotationDir.CounterClockwise;
			else
				rotationDir = data.rotationDir;
		}
		
		#endregion
				
		#region Batch update calls
		public void BatchUpdate(float deltaTime)
		{
			float period = data.period;
			
			time += deltaTime;
			// Looping wraps the time. For example, with a period of 5, a time of 4.8 plus 0.4
			// gives 0.2, which is 14.4 degrees. Without looping, time is clamped and the rotation
			// stops at a full turn.
			if (data.loop)
				time %= period;
			else
				time = Mathf.Clamp(time, 0, period);
			
			if (rotationDir == Rotator.RotationDir.Clockwise)
				SetRotation(360.0f * (time/period));
			else
				SetRotation(-360.0f * (time/period));
		}
		
		public void SetRotation(float degrees)
		{
			// Rotating by the difference keeps the turn continuous. Going from 345.6 to 14.4
			// degrees after a wrap rotates by -331.2, which is the same as +28.8.
			transform.Rotate(axisVector, degrees - rotationDegrees, axisSpace);
			rotationDegrees = degrees;
		}

		#endregion
		
	}
}
