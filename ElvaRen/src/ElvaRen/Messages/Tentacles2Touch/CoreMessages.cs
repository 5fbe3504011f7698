using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	public struct CoreMessages
	{
		/// <summary>
		/// Sent by Core once all its component queues are loaded.
		/// </summary>
		public struct CoreComponentsLoaded : Message
		{
		}
	}
}
