/*
 * Message structs for cutscene events: Loaded and Ended carry the AnimatedCutsceneController
 * involved, while TimeResumed carries no data and signals by its type alone.
 */
using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
	public struct CutsceneMessages
	{
		public struct Loaded : Message
		{
			public AnimatedCutsceneController cutscene;

			public Loaded(AnimatedCutsceneController cutscene)
			{
				this.cutscene = cutscene;
			}
		}

		public struct Ended : Message
		{
			public AnimatedCutsceneController cutscene;
			
			public Ended(AnimatedCutsceneController cutscene)
			{
				this.cutscene = cutscene;
			}
		}
		public struct TimeResumed : Message
		{
		}
	}
}
