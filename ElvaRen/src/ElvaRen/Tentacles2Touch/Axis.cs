namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Axis a rotator turns about. The value indexes SmallRotator's vector table, whose entry 0 is
	/// the zero vector, so the axes start at 1.
	/// </summary>
	public enum Axis
	{
		X = 1,
		Y = 2,
		Z = 3
	}
}
