namespace Lift
{
	/// <summary>
	/// How KeyValueStorage.InsertJson treats a key that is already stored: fail, replace only the
	/// leaf values, or replace the whole subtree.
	/// </summary>
	public enum KeyValueStorageInsertMode
	{
		FailOnReplace,
		ReplaceLeaf,
		ReplaceAll
	}
}
