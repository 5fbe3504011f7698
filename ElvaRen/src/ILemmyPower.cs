using System;

/// <summary>
/// What LemmyPowers and the HUD use of each of Lemmy's powers.
/// </summary>
public interface ILemmyPower
{
	bool IsReady { get; }
	bool IsActive { get; }
	bool InCooldown { get; }
	bool ForceInactive { get; set; }
	float Cooldown { get; }

	event Action onPowerActivated;
	event Action onPowerCooldown;

	void Activate();
	void Deactivate();
	void Reset();
	void ForceCooldown();
	void ForceEndCooldown();
	float GetDurationFraction();
	float GetCooldownFraction();
}
