/*
 * Static helpers that sample a path to measure how it bends and to place a framing transform
 * behind a point on it; all of them reach the path through pathTraverser.path and leave the
 * traverser's own cursor untouched.
 */
using UnityEngine;
using System;
using WinRTBridge;

public class CurveTools
{
	public CurveTools()
	{
	}

	public static float NextMinAngle(CurveNodePathTraverser pathTraverser, float fromPosition, float maxDistance, float minAngle)
	{
		// Default stride of 3 path units between samples.
		return NextMinAngle(pathTraverser, fromPosition, maxDistance, minAngle, 3.0f);
	}

	public static float NextMinAngle(CurveNodePathTraverser pathTraverser, float fromPosition, float maxDistance, float minAngle, float stride)
	{
		// Cosine of minAngle in degrees; a sharper turn gives a smaller dot product, e.g. 30
		// degrees gives about 0.866, so a 45 degree turn at about 0.707 stops the search.
		float minAngleRad = Mathf.Cos(0.017453292f * minAngle);

		Vector3 lastPath0 = pathTraverser.path.PositionOnPath(      fromPosition);
		for (float i = fromPosition+stride; i < fromPosition + maxDistance; i += stride)
		{
			Vector3 path0 = pathTraverser.path.PositionOnPath(i);
			Vector3 path1 = pathTraverser.path.PositionOnPath(i+stride);

			Vector3 v0 = Vector3.Normalize(path0 - lastPath0);
			// Where an open path is clamped at its end the chord is zero, Unity's Normalize
			// returns a zero vector, and the dot is 0.
			Vector3 v1 = Vector3.Normalize(path1 - path0    );

			float dotAngle = Vector3.Dot(v0, v1);

			if (dotAngle < minAngleRad)
				return i;

			lastPath0 = path0;
		}
		// No turn sharper than minAngle was found within maxDistance.
		return fromPosition + maxDistance;
	}

	public static float CurveCosTerm(CurveNodePathTraverser pathTraverser, float distancePointA, float distancePointB)
	{
		Vector3 path0Direction = pathTraverser.path.RotationOnPath(distancePointA) * Vector3.forward;
		Vector3 path1Direction = pathTraverser.path.RotationOnPath(distancePointB) * Vector3.forward;

		float dot = Mathf.Max(0.0f, Vector3.Dot(path0Direction, path1Direction));

		// 0 when the directions match, rising to 1 at 90 degrees or more since negative dots
		// become 0; 60 degrees apart gives 0.5.
		float angle = 1.0f - Mathf.Clamp01(dot);
		return angle;
	}

	public static void TransformFromCurvePosition(ref framingTransform_t obj, CurveNodePathTraverser pathTraverser, Camera camera, float fromPosition)
	{
		obj.position = pathTraverser.path.PositionOnPath(      fromPosition);
		obj.rotation = pathTraverser.path.RotationOnPath(      fromPosition);

		float distToTarget = Vector3.Distance(obj.position, camera.transform.position);
		// Pulls the point back along the path by its distance to the camera, so a camera 10 units
		// away moves it 10 units back.
		obj.position = obj.position - pathTraverser.path.ForwardVectorOnPath(fromPosition) * distToTarget;
	}

	// Constructors
	protected internal CurveTools (UIntPtr dummy)
	{
	}

	public static unsafe long BridgeCurveCosTerm(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(CurveCosTerm((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject(*args)), *(float*)(args + 1), *(float*)(args + 2)));
	}

	public static unsafe long BridgeNextMinAngle(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(NextMinAngle((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject(*args)), *(float*)(args + 1), *(float*)(args + 2), *(float*)(args + 3)));
	}

	public static unsafe long BridgeNextMinAngleWithStride(long instance, long* args)
	{
		return GCHandledObjects.ObjectToGCHandle(NextMinAngle((CurveNodePathTraverser)(GCHandledObjects.GCHandleToObject(*args)), *(float*)(args + 1), *(float*)(args + 2), *(float*)(args + 3), *(float*)(args + 4)));
	}
}
