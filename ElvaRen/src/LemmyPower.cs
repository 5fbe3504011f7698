/// <summary>
/// Lemmy's three powers, as ammo packs name them.
/// </summary>
public enum LemmyPower
{
	PowerBomb,
	PowerShield,
	AutoClaw
}
