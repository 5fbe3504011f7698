/*
 * Turns a Transform about its vertical axis toward a point, by at most maxStep degrees per call,
 * so repeated calls converge on facing the point.
 */
using UnityEngine;

namespace Lift
{
	public static class TransformExtentions
	{
		public static void TurnTowardsPoint(this Transform transform, Vector3 point, float maxStep)
		{
			float rotationDamping = maxStep;
	        // We limit the point's y also to prevent the character from trying to lean upwards.
	        Vector3 targetDir = point - transform.position;
	        targetDir.y = 0;
	        // A point straight above, below or at the position leaves no horizontal direction, so
	        // the rotation is left unchanged.
	        if (targetDir.magnitude > 0.00001f)
	        {
				targetDir.Normalize();
	            Quaternion targetRotation = Quaternion.LookRotation(targetDir);
	            // At 90 degrees off with maxStep 5, reaching the target takes 18 calls.
	            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotationDamping);
	        }
		}

		public static unsafe long TurnTowardsPointNative(long instance, long* args)
		{
			// maxStep is read as a float from the start of slot 2.
			TurnTowardsPoint((UnityEngine.Transform)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(*(args + 1)), *(float*)(args + 2));
			return -1L;
		}
	}
}
