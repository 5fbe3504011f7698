/*
 * Message structs for network status: NetworkStatusChanged carries whether the game is online, and
 * RequestNetworkStatusChanged carries no data.
 */
using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	namespace WindowsMessages
	{
		public struct NetworkStatusChanged : Message
		{
			public readonly bool IsOnline;
			
			public NetworkStatusChanged(bool isOnline)
			{
				IsOnline = isOnline;
			}
		}
		public struct RequestNetworkStatusChanged : Message
		{
		}
	}
}
