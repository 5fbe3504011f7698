/*
 * Defines the message payload types, grouped for powers, camera, session, level sections and
 * debug. PowerMessages, CameraMessages and DebugMessages are empty outer structs that only group
 * nested types, while SessionMessages and SectionMessages are namespaces. Every nested type
 * implements Message and holds no logic. Types with fields copy their constructor arguments into
 * them, and empty types carry no data.
 */
using ElvaRen.Framework;
using UnityEngine;
using ElvaRen.LevelSections;
using ElvaRen.Tentacles2Touch;

namespace ElvaRen.Messages.Tentacles2Touch
{
	public struct PowerMessages
	{
		public struct BombRoundoff : Message
		{
			/// <summary>
			/// The only field in this file that is not readonly, so it can be reassigned after
			/// construction.
			/// </summary>
			public int DeathCount;

			public BombRoundoff(int deathCount)
			{
				DeathCount = deathCount;
			}
		}

		/// <summary>
		/// Carries the same single field as PowerUnlocked, so the two messages can only be told
		/// apart by their type.
		/// </summary>
		public struct UnlockPower : Message
		{
			public readonly ItemTypePowerResource Power;

			public UnlockPower(ItemTypePowerResource power)
			{
				Power = power;
			}
		}

		public struct PowerUnlocked : Message
		{
			public readonly ItemTypePowerResource Power;

			public PowerUnlocked(ItemTypePowerResource power)
			{
				Power = power;
			}
		}
		/// <summary>
		/// Empty message types like this one carry nothing, so the type alone is the whole signal.
		/// </summary>
		public struct BezerkActivated : Message
		{
		}
		public struct BezerkDeactivated : Message
		{
		}
		public struct BombActivated : Message
		{
		}
		public struct ShieldActivated : Message
		{
		}
		public struct ShieldDeactivated : Message
		{
		}
	}

	public struct CameraMessages
	{
		public struct SetCamController : Message
		{
			public readonly BaseCameraController CameraController;
			/// <summary>
			/// Resolves to UnityEngine.Object, because System is not imported here.
			/// </summary>
			public readonly Object LockObject;

			/// <summary>
			/// lockObject defaults to null, so a message built with only a controller carries no
			/// lock object.
			/// </summary>
			public SetCamController(BaseCameraController cameraController, Object lockObject = null)
			{
				CameraController = cameraController;
				LockObject = lockObject;
			}
		}

		public struct LockCamController : Message
		{
			public readonly Object LockObject;

			public LockCamController(Object lockObject)
			{
				LockObject = lockObject;
			}
		}

		public struct SetCameraAngle : Message
		{
			/// <summary>
			/// Stored as given with no range check, so negative or out-of-range indexes pass
			/// through unchanged.
			/// </summary>
			public readonly int Index;

			public SetCameraAngle(int index)
			{
				Index = index;
			}
		}
		public struct ChangeToDefaultCamController : Message
		{
		}
		public struct CycleCamAngle : Message
		{
		}
		public struct DisableCamera : Message
		{
		}
		public struct EnableCamera : Message
		{
		}
		public struct UnlockCamController : Message
		{
		}
	}

	namespace SessionMessages
	{
		public struct SwitchGameMode : Message
		{
			public readonly GameMode GameMode;

			public SwitchGameMode(GameMode gameMode)
			{
				GameMode = gameMode;
			}
		}

		public struct SaveGame : Message
		{
			public readonly bool LocalOnly;

			public SaveGame(bool localOnly)
			{
				LocalOnly = localOnly;
			}
		}

		public struct SavegameLoadDone : Message
		{
			public readonly bool HasNewData;

			public SavegameLoadDone(bool hasNewData)
			{
				HasNewData = hasNewData;
			}
		}

		public struct CloudLoadDone : Message
		{
			public readonly bool FoundCloudSave;

			public CloudLoadDone(bool foundCloudSave)
			{
				FoundCloudSave = foundCloudSave;
			}
		}

		public struct AddGold : Message
		{
			public readonly int Amount;
			/// <summary>
			/// Amount is not checked for sign or size. The flag is simply stored alongside it.
			/// </summary>
			public readonly bool AffectsMultiplier;

			public AddGold(int amount, bool affectsMultiplier)
			{
				Amount = amount;
				AffectsMultiplier = affectsMultiplier;
			}
		}
		
		public struct IncreaseMultiplier : Message
		{
			/// <summary>
			/// The increase is not validated, so zero or negative values are kept as they are.
			/// </summary>
			public readonly float Increase;

			public IncreaseMultiplier(float increase)
			{
				Increase = increase;
			}
		}

		public struct AwardEyes : Message
		{
			public readonly int Eyes;

			public AwardEyes(int eyes)
			{
				Eyes = eyes;
			}
		}

		public struct AwardEgg : Message
		{
			/// <summary>
			/// The key string is stored as passed, with no check for null or empty.
			/// </summary>
			public readonly string EggItemKey;

			public AwardEgg(string itemKey)
			{
				EggItemKey = itemKey;
			}
		}

		public struct AwardHammer : Message
		{
			public readonly string HammerItemKey;

			public AwardHammer(string itemKey)
			{
				HammerItemKey = itemKey;
			}
		}

		public struct CrackEgg : Message
		{
			public readonly string EggItemKey;

			public CrackEgg(string itemKey)
			{
				EggItemKey = itemKey;
			}
		}

		public struct ReceivedHammer : Message
		{
			public readonly string HammerName;
			public readonly string FriendId;

			/// <summary>
			/// The parameters name and friend end up in HammerName and FriendId respectively.
			/// </summary>
			public ReceivedHammer(string name, string friend)
			{
				HammerName = name;
				FriendId = friend;
			}
		}

		public struct EggCrackedByFriend : Message
		{
			public readonly string EggName;
			public readonly string FriendId;

			/// <summary>
			/// Has the same layout as ReceivedHammer, but the name here is stored as EggName.
			/// </summary>
			public EggCrackedByFriend(string name, string friend)
			{
				EggName = name;
				FriendId = friend;
			}
		}

		public struct RestartedFromLayer : Message
		{
			/// <summary>
			/// Holds the tier passed in under the name NewStartingTier.
			/// </summary>
			public readonly SprintTier NewStartingTier;

			public RestartedFromLayer(SprintTier newTier)
			{
				NewStartingTier = newTier;
			}
		}
		public struct BeforeSave : Message
		{
		}
		public struct CoinsChanged : Message
		{
		}
		public struct DisableDailyMultilpier : Message
		{
		}
		public struct GameEnded : Message
		{
		}
		public struct StatsChanged : Message
		{
		}
	}
	
	namespace SectionMessages
	{
		public struct SprintDataLoaded : Message
		{
			/// <summary>
			/// Holds the reference passed in, and null is not rejected.
			/// </summary>
			public readonly SprintData SprintData;

			public SprintDataLoaded(SprintData sprintData)
			{
				SprintData = sprintData;
			}
		}
	}

	public struct DebugMessages
	{
		public struct ReceivedComment : Message
		{
			/// <summary>
			/// The comment text is stored unmodified, and null is allowed.
			/// </summary>
			public readonly string Message;

			public ReceivedComment(string message)
			{
				Message = message;
			}
		}
		public struct CancelComment : Message
		{
		}
		public struct GetComment : Message
		{
		}
		public struct SkipToNextPitstop : Message
		{
		}
	}
}
