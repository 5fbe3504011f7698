/*
 * Draws debug wireframe shapes with Debug.DrawLine, which shows lines in the Scene view for the
 * given duration. The Box, Circle, Capsule and Cross overloads that take a duration compute their
 * points and draw line segments between them; calls to every method are removed from builds that
 * don't define UNITY_EDITOR.
 */
using System.Diagnostics;
using UnityEngine;

public static class DrawDebug
{
    [Conditional("UNITY_EDITOR")]
    public static void Box(BoxCollider boxCollider, Color color)
    {
        Bounds bounds = new Bounds(boxCollider.center, boxCollider.size);
    }

    [Conditional("UNITY_EDITOR")]
    public static void Box(Transform tform, Bounds bounds, Color color)
    {
    }

    [Conditional("UNITY_EDITOR")]
    public static void Box(Transform tform, Bounds bounds, Color color, float duration)
    {
        // Maps the eight corners of the local bounds into world space through the transform, so
        // its position, rotation and scale apply; points 1 to 4 lie on the min-z face and 5 to 8
        // on the max-z face in the same winding.
        Vector3 point1 = tform.TransformPoint(new Vector3(bounds.min.x, bounds.min.y, bounds.min.z));
        Vector3 point2 = tform.TransformPoint(new Vector3(bounds.max.x, bounds.min.y, bounds.min.z));
        Vector3 point3 = tform.TransformPoint(new Vector3(bounds.max.x, bounds.max.y, bounds.min.z));
        Vector3 point4 = tform.TransformPoint(new Vector3(bounds.min.x, bounds.max.y, bounds.min.z));

        Vector3 point5 = tform.TransformPoint(new Vector3(bounds.min.x, bounds.min.y, bounds.max.z));
        Vector3 point6 = tform.TransformPoint(new Vector3(bounds.max.x, bounds.min.y, bounds.max.z));
        Vector3 point7 = tform.TransformPoint(new Vector3(bounds.max.x, bounds.max.y, bounds.max.z));
        Vector3 point8 = tform.TransformPoint(new Vector3(bounds.min.x, bounds.max.y, bounds.max.z));


        // Four edges around the min-z face, then four around the max-z face, then four joining
        // matching corners: twelve edges in all.
        UnityEngine.Debug.DrawLine(point1, point2, color, duration);
        UnityEngine.Debug.DrawLine(point2, point3, color, duration);
        UnityEngine.Debug.DrawLine(point3, point4, color, duration);
        UnityEngine.Debug.DrawLine(point4, point1, color, duration);

        UnityEngine.Debug.DrawLine(point5, point6, color, duration);
        UnityEngine.Debug.DrawLine(point6, point7, color, duration);
        UnityEngine.Debug.DrawLine(point7, point8, color, duration);
        UnityEngine.Debug.DrawLine(point8, point5, color, duration);

        UnityEngine.Debug.DrawLine(point1, point5, color, duration);
        UnityEngine.Debug.DrawLine(point2, point6, color, duration);
        UnityEngine.Debug.DrawLine(point3, point7, color, duration);
        UnityEngine.Debug.DrawLine(point4, point8, color, duration);
    }

    [Conditional("UNITY_EDITOR")]
    public static void Sphere(Vector3 center, float size, Color color)
    {
    }

    [Conditional("UNITY_EDITOR")]
    public static void Sphere(Vector3 center, float size, Color color, float duration)
    {
    }

    [Conditional("UNITY_EDITOR")]
    public static void Circle(Vector3 center, Quaternion rot, float size, Color color)
    {
    }

    [Conditional("UNITY_EDITOR")]
    public static void Circle(Vector3 center, Quaternion rot, float size, Color color, float duration)
    {
		// Each step advances 20 degrees, which is PI/9 radians, so every segment ends where the
		// next begins.
		const float deltaTheta = Mathf.PI / 9;
		// Multiplying by this turns degrees into radians: deg = -180 gives theta = -PI, deg = 20
		// gives PI/9.
		const float rad2deg = 2f * Mathf.PI / 360f;
		// Runs 19 times from -180 to 180 inclusive; the unit circle lies in the rotation's local
		// XY plane and is scaled by size.
		for (int deg = -180; deg <= 180; deg+= 20)
		{
			float theta = rad2deg * deg;
			var p1 = rot * new Vector3(Mathf.Cos(theta), Mathf.Sin(theta), 0) * size;
			var p2 = rot * new Vector3(Mathf.Cos(theta + deltaTheta), Mathf.Sin(theta + deltaTheta), 0) * size;
			UnityEngine.Debug.DrawLine(center + p1, center + p2, color, duration);
		}
    }

    [Conditional("UNITY_EDITOR")]
    public static void Capsule(Vector3 [] points, float radius, Color color, float duration)
    {
    }

    [Conditional("UNITY_EDITOR")]
    public static void Capsule(Vector3 point1, Vector3 point2, float radius, Color color, float duration)
    {
        // Draws four lines parallel to the segment, offset by radius up, down, back and forward
        // along world axes, whatever the segment's direction.
        UnityEngine.Debug.DrawLine(point1 + radius * Vector3.up, point2 + radius * Vector3.up, color, duration);
        UnityEngine.Debug.DrawLine(point1 - radius * Vector3.up, point2 - radius * Vector3.up, color, duration);
        UnityEngine.Debug.DrawLine(point1 + radius * Vector3.back, point2 + radius * Vector3.back, color, duration);
        UnityEngine.Debug.DrawLine(point1 - radius * Vector3.back, point2 - radius * Vector3.back, color, duration);
    }

    [Conditional("UNITY_EDITOR")]
    public static void Cross(Vector3 center, Color color)
    {
    }

    [Conditional("UNITY_EDITOR")]
    public static void Cross(Vector3 center, Color color, float duration)
    {
        // Three world-axis lines through center, each 0.4 units long (0.2 on each side).
        UnityEngine.Debug.DrawLine(center + (0.2f * Vector3.left), center - (0.2f * Vector3.left), color, duration);
        UnityEngine.Debug.DrawLine(center + (0.2f * Vector3.up), center + (0.2f * Vector3.down), color, duration);
        UnityEngine.Debug.DrawLine(center + (0.2f * Vector3.forward), center + (0.2f * Vector3.back), color, duration);
    }

}
