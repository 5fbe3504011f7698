namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Look of an enemy eye. The value indexes the per-position arrays of EnemyEyeHandler.
	/// </summary>
	public enum EnemyEyeState
	{
		Closed,
		RippedOut
	}

	/// <summary>
	/// Where an eye sits on its enemy; selects the array of EnemyEyeHandler.
	/// </summary>
	public enum EyePosition
	{
		Left,
		Center,
		Right
	}
}
