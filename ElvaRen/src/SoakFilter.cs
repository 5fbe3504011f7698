/*
 * A damage filter that absorbs up to a fixed pool of damage points until the pool is used up or
 * its timer runs out. It only soaks damage and leaves multiplication unchanged.
 */
using UnityEngine;

public class SoakFilter : LemmyDamageFilter {
	private int amount;
	private float duration, startDuration;

	public SoakFilter(int amount, float duration)
	{
		this.amount = amount;
		this.duration = duration;
		startDuration = duration;
	}

	public int HitsLeft
	{
		get { return amount; }
	}

	public float DurationFraction
	{
		get { return 1f - duration/startDuration; }
	}

	public override void UpdateFilter(float deltaTime)
	{
		duration -= deltaTime;
	}

	public override bool IsDestroyed
	{
		get { return amount <= 0 || duration <= 0f; }
	}

	public override void ApplySoak(ref DamageData damageData)
	{
		// The damage is rounded before it is taken from the pool. With damage 2.6 and pool 10, 3
		// is soaked, the damage clamps to 0 and the pool drops to 7.
		int value = Mathf.Min(Mathf.RoundToInt(damageData.damage), amount);
		damageData.damage = Mathf.Max(0f, damageData.damage - value);
		amount -= value;
	}

	public override void ApplyMultiply(ref DamageData damageData)
	{

	}

	public static SoakFilter InfiniteDuration(int amount)
	{
		return new SoakFilter(amount, float.PositiveInfinity);
	}

	public static SoakFilter InfiniteAmount(int duration)
	{
		// int.MaxValue serves as a pool that never runs out, so only the duration ends this
		// filter.
		return new SoakFilter(int.MaxValue, duration);
	}
}
