namespace ElvaRen.LevelSections
{
	/// <summary>
	/// Stage of design a level section has been through. Stored by its int value.
	/// </summary>
	public enum DesignPassType
	{
		FirstDraft
	}
}
