/*
 * Declares the level-flow messages as nested structs implementing Message. A few carry a
 * LevelSection, PitStop, SprintTier or progress value, set once in the constructor. The rest have
 * no fields, so their type alone is the signal.
 */
using ElvaRen.Framework;
using ElvaRen.LevelSections;
using ElvaRen.Tentacles2Touch;

namespace ElvaRen.Messages.Tentacles2Touch
{
	/// <summary>
	/// Only a container grouping level-flow messages. Each nested struct is a message whose fields
	/// are fixed at construction.
	/// </summary>
	public struct LevelMessages
	{
		public struct OnSectionEnter : Message
		{
			/// <summary>
			/// Readonly, so a handler cannot reassign which section the message names.
			/// </summary>
			public readonly LevelSection Section;
			public OnSectionEnter(LevelSection section)
			{
				Section = section;
			}
		}

		public struct LoadingProgress : Message
		{
			public readonly float Progress;
			/// <summary>
			/// The value is passed through unchecked, and no range is enforced here.
			/// </summary>
			public LoadingProgress(float progress)
			{
				Progress = progress;
			}
		}

		/// <summary>
		/// The approach, enter and exit messages each hold the PitStop they concern, so a handler
		/// can tell which stop the event belongs to.
		/// </summary>
		public struct StartPitStopApproach : Message
		{
			public readonly PitStop PitStop;

			public StartPitStopApproach(PitStop pitStop)
			{
				this.PitStop = pitStop;
			}
		}

		public struct EnterPitStop : Message
		{
			public readonly PitStop PitStop;

			public EnterPitStop(PitStop pitStop)
			{
				this.PitStop = pitStop;
			}
		}

		public struct ExitPitStop : Message
		{
			public readonly PitStop PitStop;

			public ExitPitStop(PitStop pitStop)
			{
				this.PitStop = pitStop;
			}
		}

		public struct ReachedPitstopNumber : Message
		{
			public readonly int Number;
			/// <summary>
			/// Carries only the number, not the PitStop. Any int, including zero or negative, is
			/// accepted.
			/// </summary>
			public ReachedPitstopNumber(int number)
			{
				Number = number;
			}
		}
		/// <summary>
		/// This type is separate from ExitPitStop, so handlers can react to leaving the first stop
		/// without checking which PitStop an ExitPitStop holds.
		/// </summary>
		public struct ExitFirstPitStop : Message
		{
			public readonly PitStop PitStop;
			public ExitFirstPitStop(PitStop pitStop)
			{
				this.PitStop = pitStop;
			}
		}
		public struct NewTierReached : Message
		{
			/// <summary>
			/// The tier is fixed when the message is built.
			/// </summary>
			public readonly SprintTier Tier;
			public NewTierReached(SprintTier tier)
			{
				Tier = tier;
			}
		}
		/// <summary>
		/// From here to the end, every message has no fields. Any two instances of one type are
		/// alike, and the parameterless default constructor is the only way to create them.
		/// </summary>
		public struct BeforePrePitStop : Message
		{
		}
		public struct CompletePrepitstopFlowCreation : Message
		{
		}
		public struct EndTutorial : Message
		{
		}
		public struct GlobalTransitionDone : Message
		{
		}
		public struct HideLoadingIndicator : Message
		{
		}
		public struct IntroSequenceDone : Message
		{
		}
		public struct LevelPreloadDone : Message
		{
		}
		public struct LoadingInTransitionDone : Message
		{
		}
		public struct LoadingStarted : Message
		{
		}
		public struct OnFinishLevel : Message
		{
		}
		public struct OnMainPathReset : Message
		{
		}
		public struct ShowLoadingIndicator : Message
		{
		}
		public struct SprintIsReady : Message
		{
		}
		public struct SprintLoadingInPitstopDone : Message
		{
		}
		public struct StartFinishLevelSequence : Message
		{
		}
		public struct StartTutorial : Message
		{
		}
		public struct TransitionInStarted : Message
		{
		}
		public struct TransitionOut : Message
		{
		}
	}
}
