namespace ElvaRen.LevelSections
{
	/// <summary>
	/// Kind of the start or end of a level section, used to allow or forbid joining two sections.
	/// The section data stores the values as ints; the categories are only compared.
	/// </summary>
	public enum ConnectionCategory
	{
	}
}
