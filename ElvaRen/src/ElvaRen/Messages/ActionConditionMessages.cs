using ElvaRen.Framework;

namespace ElvaRen.Messages
{
	public struct ActionConditionMessages
	{
		/// <summary>
		/// Sent by Levelhandler so every BaseCondition resets.
		/// </summary>
		public struct ResetAllConditions : Message
		{
		}
	}
}
