using UnityEngine;

/// <summary>
/// Angles are in radians. x is the horizontal distance, y the target's height above the start, g
/// gravity as a positive magnitude, and v the launch speed.
/// </summary>
public class Ballistics {

	/////////////////////////////////////////////
	// Range Equations
	/////////////////////////////////////////////

	public static Vector2 AnglesToHitCoord(float x, float y, float g, float v)
	{
		// A negative value under the root means the target is out of reach at speed v. Mathf.Sqrt
		// then gives NaN, and so do both angles.
		float underTheRadical = Mathf.Sqrt(v*v*v*v - g*(g*x*x + 2*y*v*v));
		// Example: x=10, y=0, g=9.81, v=15 gives about 1.345 rad (77.1°) and 0.226 rad (12.9°),
		// which sum to 90° on flat ground.
		float ans1 = Mathf.Atan((v*v + underTheRadical)/(g*x));
		float ans2 = Mathf.Atan((v*v - underTheRadical)/(g*x));
		
		return new Vector2(ans1,ans2);
	}
	// Given a distance and a speed, provide the lower angle
	public static float SmallestAngleToHitCoord(float x, float y, float g, float v)
	{
		Vector2 vec = AnglesToHitCoord(x,y,g,v);
		return Mathf.Min(vec[0],vec[1]);
	}
	
	// Given a distance and a speed, provide the highest angle
	public static float LargestAngleToHitCoord(float x, float y, float g, float v)
	{
		Vector2 vec = AnglesToHitCoord(x,y,g,v);
		return Mathf.Max(vec[0],vec[1]);
	}
	
	// 3D Direction to hit target with low angle
	public static Vector3 DirectionToHitTarget_LowAngle(Vector3 startPosition, Vector3 targetPosition, float gravity, float speed)
	{
		// Find relative distance to target
		Vector3 pos 	 = targetPosition - startPosition;

		// Flatten the height
		float height 	 = pos.y;
		pos.y = 0;
		
		// calculate the shortest distance we need to hit the object
		float distance   = pos.magnitude;

		// calculate angle we need to hit the object at that distance
		float angle 	 = SmallestAngleToHitCoord(distance,height,gravity, speed);
		
		// Adding tan(angle) upward to a horizontal unit vector and normalizing gives a unit vector
		// pitched up by that angle.
		Vector3 newVec 	 = (pos.normalized + Vector3.up * Mathf.Tan(angle)).normalized;
		
		return newVec;
	}
	
	// 3D Direction to hit target with high angle
	public static Vector3 DirectionToHitTarget_HighAngle(Vector3 startPosition, Vector3 targetPosition, float gravity, float speed)
	{
		// Find relative distance to target
		Vector3 pos 	 = targetPosition - startPosition;

		// Flatten the height
		float height 	 = pos.y;
		pos.y = 0;
		float distance   = pos.magnitude;

		// calculate angle we need to hit the object at that distance
		float angle 	 = LargestAngleToHitCoord(distance,height,gravity, speed);
		
		Vector3 newVec 	 = (pos.normalized + Vector3.up * Mathf.Tan(angle)).normalized;		
		return newVec;
	}	
	
	// 3D Velocity Vector to hit target with low angle
	public static Vector3 VelocityToHitTarget_LowAngle(Vector3 startPosition, Vector3 targetPosition, float gravity, float speed)
	{
		// Scaling the unit direction by the speed gives the launch velocity.
		return DirectionToHitTarget_LowAngle(startPosition, targetPosition, gravity, speed) * speed;
	}	
	
	// 3D Velocity Vector to hit target with high angle
	public static Vector3 VelocityToHitTarget_HighAngle(Vector3 startPosition, Vector3 targetPosition, float gravity, float speed)
	{
		return DirectionToHitTarget_HighAngle(startPosition, targetPosition, gravity, speed) * speed;
	}
	
	public static float SpeedToHitCoordWithAngle(float x, float y, float g, float angleRadians)
	{
		float tanTheta 		= Mathf.Tan(angleRadians);
		// Solves y = x·tanθ − g·x²(1+tan²θ)/(2v²) for v. This needs x·tanθ > y; otherwise the root
		// is of a negative number or the divisor is zero.
		float value			= -g*(x*x)*(tanTheta*tanTheta+1);
		float mult			= (-x*tanTheta + y)*2;
		float speed			= Mathf.Sqrt(value/mult);
		// Example: x=10, y=0, g=9.81, θ=45° gives √(1962/20) = √98.1 ≈ 9.9.
		return speed;
	}

	public static float SpeedToHitTargetWithAngle(Vector3 startPosition, Vector3 targetPosition, float gravity, float angleRadians)
	{
		// Find relative distance to target
		Vector3 pos 	 = targetPosition - startPosition;

		// Flatten the height
		float height 	 = pos.y;
		pos.y 			 = 0;
		
		// calculate the shortest distance we need to hit the object
		float distance   = pos.magnitude;
		
		return SpeedToHitCoordWithAngle(distance,height, gravity, angleRadians);	
	}
	
	public static Vector3 VelocityToHitTargetWithAngle(Vector3 startPosition, Vector3 targetPosition, float gravity, float angleRadians)
	{
		// Find relative distance to target
		Vector3 pos 	 = targetPosition - startPosition;

		// Flatten the height
		float height 	 = pos.y;
		pos.y 			 = 0;
		
		// calculate the shortest distance we need to hit the object
		float distance   = pos.magnitude;

		float speed			=  SpeedToHitCoordWithAngle(distance,height,gravity,angleRadians);
		Vector3 upAtAngle	= new Vector3(0,Mathf.Tan(angleRadians),0);
		pos 				= pos.normalized + upAtAngle;
		return pos.normalized * speed;
	}
	
}
