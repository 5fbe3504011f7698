using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small maths helpers shared by gameplay, camera and path code. The vector ones are extension
/// methods, so v.ThrowAwayZ() and MathUtils.ThrowAwayZ(v) are the same call.
/// </summary>
public static class MathUtils
{
	/// <summary>
	/// Unit vector on the XY plane at the given angle in radians, measured from +X toward +Y.
	/// </summary>
	public static Vector2 RadiansToXY(float radians)
	{
		return new Vector2(Mathf.Cos(radians), Mathf.Sin(radians));
	}

	public static Vector3 ThrowAwayY(this Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}

	public static Vector3 ThrowAwayZ(this Vector3 v)
	{
		return new Vector3(v.x, v.y, 0f);
	}

	public static Vector3 MultiplyZAxis(this Vector3 v, float factor)
	{
		return new Vector3(v.x, v.y, v.z * factor);
	}

	/// <summary>
	/// 1 or -1 with equal chance.
	/// </summary>
	public static float RandomSign()
	{
		return UnityEngine.Random.value < 0.5f ? -1f : 1f;
	}

	/// <summary>
	/// The curve describes positive inputs only; a negative input gives the negated value at its
	/// magnitude, so counting down mirrors counting up.
	/// </summary>
	public static float MirroredCurveEvaluation(AnimationCurve curve, float t)
	{
		return t < 0f ? -curve.Evaluate(-t) : curve.Evaluate(t);
	}

	/// <summary>
	/// Remainder that is never negative for a positive divisor: -1 mod 4 gives 3.
	/// </summary>
	public static float PositiveModulo(float value, float divisor)
	{
		float result = value % divisor;
		return result < 0f ? result + divisor : result;
	}

	/// <summary>
	/// Closest point to c on the segment a-b; t receives its position along the segment, 0 at a
	/// and 1 at b.
	/// </summary>
	public static Vector3 ClosestPtPointSegment(Vector3 c, Vector3 a, Vector3 b, ref float t)
	{
		Vector3 ab = b - a;
		float sqrLength = Vector3.Dot(ab, ab);
		t = sqrLength > 0f ? Mathf.Clamp01(Vector3.Dot(c - a, ab) / sqrLength) : 0f;
		return a + t * ab;
	}

	/// <summary>
	/// Closest point to p inside or on the box; a point inside is returned unchanged.
	/// </summary>
	public static Vector3 ClosestPtPointBounds(Vector3 p, Bounds bounds)
	{
		Vector3 min = bounds.min;
		Vector3 max = bounds.max;
		return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
	}

	/// <summary>
	/// Shuffles the list in place, drawing from the given generator so a seed repeats the order.
	/// </summary>
	public static void FisherYatesShuffle<T>(List<T> list, System.Random random)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = random.Next(i + 1);
			T swap = list[i];
			list[i] = list[j];
			list[j] = swap;
		}
	}

	public static float Average(List<float> values)
	{
		if (values.Count == 0)
		{
			return 0f;
		}
		float sum = 0f;
		for (int i = 0; i < values.Count; i++)
		{
			sum += values[i];
		}
		return sum / values.Count;
	}

	/// <summary>
	/// Area under the curve from 'from' over 'length', by the midpoint rule in the given number of
	/// steps.
	/// </summary>
	public static float IntegrateCurve(float from, float length, int steps, AnimationCurve curve)
	{
		float step = length / steps;
		float sum = 0f;
		for (int i = 0; i < steps; i++)
		{
			sum += curve.Evaluate(from + (i + 0.5f) * step);
		}
		return sum * step;
	}

	/// <summary>
	/// Lerps each of the sixteen elements; t is clamped to 0..1.
	/// </summary>
	public static Matrix4x4 MatrixLerp(Matrix4x4 from, Matrix4x4 to, float t)
	{
		Matrix4x4 result = new Matrix4x4();
		for (int i = 0; i < 16; i++)
		{
			result[i] = Mathf.Lerp(from[i], to[i], t);
		}
		return result;
	}

	/// <summary>
	/// The same rotation with all four components negated, the other hemisphere of the double cover.
	/// </summary>
	public static Quaternion Flip(Quaternion q)
	{
		return new Quaternion(-q.x, -q.y, -q.z, -q.w);
	}

	/// <summary>
	/// Rotation that looks the opposite way to q, keeping its up direction.
	/// </summary>
	public static Quaternion OppositeDirQuaternion(Quaternion q)
	{
		return Quaternion.LookRotation(q * Vector3.back, q * Vector3.up);
	}

	/// <summary>
	/// True when target lies within 'distance' of 'from' and within 'angle' degrees of the
	/// direction, seen from an apex moved back by distanceOffset (which widens the cone near its
	/// origin). angleFromCenter receives the angle to the target.
	/// </summary>
	public static bool CheckCone(Vector3 from, Vector3 direction, float angle, float distanceOffset, float distance, Vector3 target, out float angleFromCenter)
	{
		Vector3 apex = from - direction.normalized * distanceOffset;
		angleFromCenter = Vector3.Angle(direction, target - apex);
		if ((target - from).sqrMagnitude > distance * distance)
		{
			return false;
		}
		return angleFromCenter <= angle;
	}
}
