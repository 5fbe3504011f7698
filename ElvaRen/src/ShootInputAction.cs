using System;

/// <summary>
/// A tentacle or claw shot fired by a tap, kept for a moment so that a swipe starting from the
/// same touch can take the shot back. duration is the time since the shot.
/// </summary>
public struct ShootInputAction
{
	public float duration;

	private readonly TentacleTip tentacle;
	private readonly Claw claw;

	public ShootInputAction(TentacleTip tentacle)
	{
		this.tentacle = tentacle;
		claw = null;
		duration = 0f;
	}

	public ShootInputAction(Claw claw)
	{
		tentacle = null;
		this.claw = claw;
		duration = 0f;
	}

	/// <summary>
	/// Pulls the shot tentacle or claw back into the body.
	/// </summary>
	public void AttemptCancel()
	{
		if (tentacle != null)
		{
			tentacle.HideInBody();
		}
		if (claw != null)
		{
			claw.HideInBody();
		}
	}
}
