/*
 * Tracks a Transform's motion between assignments. Assigning a different Transform to
 * currentTransform resets the tracker to that Transform's pose. Assigning the same one again
 * smooths the position delta, matrix delta and squared speed toward the newest values with a
 * time-scaled factor, then records the pose for the next call. The caller must therefore assign
 * the same Transform once per frame for the outputs to advance.
 */
using UnityEngine;

public sealed class MotionTracker
{
	public MotionTracker()
	{
	}

	internal MotionTracker(System.UIntPtr dummy)
	{
	}

	Transform				_transform;
	Vector3					_lastPosition;
	Quaternion				_lastRotation;
	
	Matrix4x4				_lastMatrix;
	Vector3					_deltaPosition;
	Matrix4x4				_deltaMatrix;

	float					_velocity;
	float					_angularVelocity;
	float					_deltaMultiplier = 1.0f;

	
	public Transform		currentTransform
	{
		get
		{
			return _transform;
		}
		set
		{
			if (value != _transform)
				ResetTracker( value );
			else
				UpdateTracker();
		}
	}
	
	public Vector3			deltaPosition
	{
		get
		{
			return _deltaPosition;
		}
	}
	
	public Matrix4x4		deltaMatrix
	{
		get
		{
			return _deltaMatrix;
		}
	}
	
	public float			velocity
	{
		get
		{
			return _velocity;
		}
	}
	
	public float			angularVelocity
	{
		get
		{
			return _angularVelocity;
		}
	}
	
	/// <summary>
	/// The smoothing rate is the reciprocal of this value: 0.5 doubles the per-frame factor and 2
	/// halves it.
	/// </summary>
	public float	interpolation
	{
		set
		{
			_deltaMultiplier = 1.0f / value;
		}
	}

	
	void		ResetTracker(Transform transform)
	{
		_transform			= transform;
		_lastPosition		= transform.position;
		_lastRotation		= transform.rotation;
		_deltaPosition		= Vector3.zero;
		
		_lastMatrix			= transform.localToWorldMatrix;
		_deltaMatrix		= Matrix4x4.identity;
		
	}
	
	void		UpdateTracker()
	{
		float deltaTime		= Time.deltaTime * _deltaMultiplier;
		
		// Lerp clamps its factor to 0..1, so a long frame or a small interpolation value makes the
		// smoothed values jump straight to the newest sample.
		_deltaPosition		= Vector3.Lerp(_deltaPosition, _transform.position - _lastPosition, deltaTime);
		_deltaMatrix		= MathUtils.MatrixLerp(_deltaMatrix, _lastMatrix*_transform.localToWorldMatrix.inverse, deltaTime);
		
		_lastMatrix			= _transform.localToWorldMatrix;
		
		// velocity smooths the squared displacement per update, not a distance per second.
		float sqrDistance	= Vector3.Dot(_transform.position - _lastPosition, _transform.position - _lastPosition);
		_velocity			= Mathf.Lerp(_velocity, sqrDistance, deltaTime);
		
		// This is 0 when the rotation is unchanged and rises as the quaternion dot product falls;
		// a dot of 0 gives 0.5. Unlike the other outputs, it is not smoothed.
		_angularVelocity	= 1.0f - (Quaternion.Dot(_transform.rotation, _lastRotation) * 0.5f + 0.5f);
		
		_lastPosition		= _transform.position;
		_lastRotation		= _transform.rotation;
		
	}
	
}
