/*
 * Declares the analytics messages sent through MessageSystem. Each nested struct implements
 * Message and carries its data in fields that its constructor sets. The empty structs carry no
 * data, so receivers tell them apart by type alone. TutorialStepGate sends the two tutorial-step
 * messages.
 */
using UnityEngine;
using ElvaRen.Framework;

namespace ElvaRen.Messages.Tentacles2Touch
{
    /// <summary>
    /// Has no members of its own; it only groups the nested message types, which callers name as
    /// Analytics.TutorialStepStart.
    /// </summary>
    public struct Analytics
    {
	    public struct BeginRun : Message
	    {
		    public BeginRun(int layerIndex) { LayerIndex = layerIndex; }
		    public readonly int LayerIndex;
	    }

	    public struct BeginLayer : Message
	    {
		    public BeginLayer(int layerIndex) { LayerIndex = layerIndex; }
		    public readonly int LayerIndex;						
	    }

	    /// <summary>
	    /// TimeInLevel is an int here and in RestartLayer, while SprintEnded carries its time as a
	    /// float.
	    /// </summary>
	    public struct EndLayer : Message {
			public EndLayer(int timeInLevel, bool isAlive) {
				TimeInLevel = timeInLevel;
				IsAlive = isAlive;
			}
			public readonly int TimeInLevel;
			public readonly bool IsAlive;
	    }

		public struct RestartLayer : Message {
			public RestartLayer(int timeInLevel) {
				TimeInLevel = timeInLevel;
			}
			public readonly int TimeInLevel;
		}
		
		public struct MenuShown : Message {
			/// <summary>
			/// Every member has an explicit value from 0 to 16 with no gaps. Reordering the members
			/// therefore changes no number that a MenuShown carries.
			/// </summary>
			public enum MenuType
			{
				Main = 0,
				Pause = 1,
				Shop = 2,
				Eggs = 3,
				Gear = 4,
				Powers = 5,
				Profile = 6,
				Options=7,
				Connection=8,
				NotUsed=9,
				Achievements=10,
				GoldShop=11,
				EndScreen=12,
				BombShop=13,
				ShieldShop=14,
				BezerkShop=15,
				RestartLayer=16
			}
			/// <summary>
			/// Stores the menu type as given; there is no check that the value is a named member.
			/// </summary>
			public MenuShown( MenuType menuType ) {
				Menu = menuType;
			}
			public readonly MenuType Menu;
		}

		public struct PurchasedMicroGood : Message {
			public PurchasedMicroGood( int goodID ) {
				GoodID = goodID;
			}
			public readonly int GoodID;
		}

		public struct ConsumedMicroGood : Message {
			public ConsumedMicroGood(int goodID) {
				GoodID = goodID;
			}
			public readonly int GoodID;
		}

		public struct UpsellResponded : Message {
			public UpsellResponded(int upsellID, bool wasBought) {
				UpsellID = upsellID;
				WasBought = wasBought;
			}
			public readonly int UpsellID;
			public readonly bool WasBought;
		}

		public struct GameViewChanged : Message {
			public GameViewChanged(DeviceOrientation orientation) {
				Orientation = orientation;
			}
			public readonly DeviceOrientation Orientation;
		}

        public struct SprintEnded : Message
        {
            /// <summary>
            /// Argument order is gold, eyes, then time. All three are stored unchanged.
            /// </summary>
            public SprintEnded(int goldRecieved, int eyesCollected, float timeInSprint)
            {
                GoldRecieved = goldRecieved;
                EyesCollected = eyesCollected;
                TimeInSprint = timeInSprint;
            }
            public readonly int GoldRecieved;
            public readonly int EyesCollected;
            public readonly float TimeInSprint;
        }

        public struct TutorialStepStart : Message
        {
            /// <summary>
            /// TutorialStepGate passes its serialized StepNumber and StepName here unchanged. An
            /// empty or null name is stored as given.
            /// </summary>
            public TutorialStepStart(int stepNumber, string stepName)
            {
                StepNumber = stepNumber;
                StepName = stepName;
            }
            public readonly int StepNumber;
            public readonly string StepName;
        }

        public struct TutorialStepEnd : Message
        {
            public TutorialStepEnd(int stepNumber, string stepName)
            {
                StepNumber = stepNumber;
                StepName = stepName;
            }
            public readonly int StepNumber;
            public readonly string StepName;
        }

        public struct AdShown : Message {

            public AdShown(ItemTypeAdReward reward, bool wasVideo) {
                Reward = reward;
                WasVideo = wasVideo;
            }
            /// <summary>
            /// Unlike the other payload fields here, these are not readonly, so a receiver can
            /// change its own copy of the struct.
            /// </summary>
            public ItemTypeAdReward Reward;
            public bool WasVideo;
        }
		
		/// <summary>
		/// These structs carry no data.
		/// </summary>
		public struct IntroShown : Message
		{
		}
		public struct IntroSkip : Message
		{
		}
		public struct PauseGame : Message
		{
		}
		public struct SaveGameMerged : Message
		{
		}
		public struct TutorialComplete : Message
		{
		}
		public struct UnpauseGame : Message
		{
		}
		public struct UpsellPresented : Message
		{
		}
    }
}
