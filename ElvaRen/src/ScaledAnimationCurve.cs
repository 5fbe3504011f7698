using System;
using UnityEngine;

/// <summary>
/// An animation curve authored on 0..1 and stretched to the range it is used in: the input is
/// divided by xScale before the lookup and the result multiplied by yScale.
/// </summary>
[Serializable]
public class ScaledAnimationCurve
{
	public AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public float xScale = 1f;
	public float yScale = 1f;

	public float Evaluate(float x)
	{
		return curve.Evaluate(x / xScale) * yScale;
	}
}
