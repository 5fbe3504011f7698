using System;
using UnityEngine;

namespace Lift
{
	/// <summary>
	/// Maths helpers of the Lift library.
	/// </summary>
	public static class Maths
	{
		/// <summary>
		/// A range between two values.
		/// </summary>
		[Serializable]
		public class FloatRange
		{
			public float min;
			public float max;

			public FloatRange()
			{
			}

			protected internal FloatRange(UIntPtr dummy)
			{
			}
		}

		/// <summary>
		/// The segment from start to end.
		/// </summary>
		[Serializable]
		public struct LineSegment
		{
			public Vector3 start;
			public Vector3 end;
		}

		/// <summary>
		/// Blends a into b by amount, clamped to 0..1: 0 gives a, 1 gives b.
		/// </summary>
		public static Color Lerp(Color a, Color b, float amount)
		{
			amount = Mathf.Clamp01(amount);
			return new Color(a.r + (b.r - a.r) * amount, a.g + (b.g - a.g) * amount, a.b + (b.b - a.b) * amount, a.a + (b.a - a.a) * amount);
		}
	}
}
