using System;
using UnityEngine;

/// <summary>
/// Look of the power bomb up to a blast range: LemmyPowerBomb picks the first entry whose
/// MaxRange covers its range.
/// </summary>
[Serializable]
public class BombGFXSettings
{
	public float MaxRange;
	public BombRippleEffect RippleEffect;
	public AnimationCurve ExpansionCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
}
