using ElvaRen.Framework;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Entity message that asks the selector entries of a menu to refresh their state.
	/// </summary>
	public struct InitializeMessage : Message
	{
	}
}
