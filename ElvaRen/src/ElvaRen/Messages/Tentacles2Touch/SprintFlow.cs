/*
 * Message structs for the sprint flow: ResetSprintFlow names the SprintTier to start from, and
 * StartSprintFlow carries no data.
 */
using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	using ElvaRen.Tentacles2Touch;

	namespace SprintFlow
	{
		public struct ResetSprintFlow : Message
		{
			public readonly SprintTier StartingTier;

			public ResetSprintFlow(SprintTier startTier)
			{
				StartingTier = startTier;
			}
		}
		public struct StartSprintFlow : Message
		{
		}
	}
}
