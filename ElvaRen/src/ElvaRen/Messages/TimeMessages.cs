namespace ElvaRen.Framework
{
	/// <summary>
	/// Sent by TimeUtils when game time stops and starts again.
	/// </summary>
	public struct TimeMessages
	{
		public struct TimeStarted : Message
		{
		}
		public struct TimeStopped : Message
		{
		}
	}
}
