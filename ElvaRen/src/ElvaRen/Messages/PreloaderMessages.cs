/*
 * Declares PreloadingStarted, a fieldless message struct that carries no payload.
 */
namespace ElvaRen.Framework
{
	public struct PreloaderMessages
	{
		public struct PreloadingStarted : Message
		{
		}
	}
}
