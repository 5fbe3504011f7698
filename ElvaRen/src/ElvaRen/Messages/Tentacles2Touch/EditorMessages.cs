namespace ElvaRen.Messages.Tentacles2Touch
{
	/// <summary>
	/// Container named by the type descriptors; this build sends no editor message.
	/// </summary>
	public struct EditorMessages
	{
	}
}
