/*
 * Damage filter that sets incoming damage to zero in both the soak and multiply steps. It reports
 * itself destroyed once its duration, counted down by UpdateFilter, reaches zero or Destroy sets
 * it to zero.
 */
using ElvaRen.Framework;
using UnityEngine;

public class InvincibleFilter : LemmyDamageFilter
{
	protected internal InvincibleFilter(System.UIntPtr dummy) : base(dummy)
	{
	}

	private float duration;

	public InvincibleFilter(float duration)
	{
		this.duration = duration;
	}

	public override void UpdateFilter(float deltaTime)
	{
		duration -= deltaTime;
	}

	public override bool IsDestroyed
	{
		get
		{
			return duration <= 0;
		}
	}

	public override void ApplySoak(ref DamageData damageData)
	{
		damageData.damage = 0;
	}

	public override void ApplyMultiply(ref DamageData damageData)
	{
		damageData.damage = 0;
	}

	public void Destroy()
	{
		this.duration = 0;
	}
}
