/*
 * Turns game, shop, UI and session messages into named analytics checkpoint events. The
 * constructor takes the infrastructure event manager and installs one shared DataSentWithEachEvent
 * object as its default payload. It then registers one handler per message type. Most handlers
 * refresh that shared object with Update() and then send an event name with a payload built for
 * that message, so the common data matches the game state when the event fires. A few fields carry
 * timestamps from one handler to another: the last death time feeds revive decisions and focus
 * loss, the gold shop opening time feeds real-money purchases, and the intro start time feeds
 * intro skips. The last opened menu feeds gear changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using InfrastructureWorkAround;
using Lift.Infrastructure;
using ElvaRen.Framework;
using ElvaRen.LevelSections;
using ElvaRen.Messages.CommerceMessages;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;
using static ElvaRen.Messages.Tentacles2Touch.GraphicsMessages;
using static ElvaRen.Messages.Tentacles2Touch.IdentityMessages;
using static ElvaRen.Messages.Tentacles2Touch.InGameInfo;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using UnityEngine;
using Time = UnityEngine.Time;
using EventType = Lift.Infrastructure.EventType;

namespace ElvaRen.Tentacles2Touch
{
    public class T2Telemetry
    {
        /// <summary>
        /// This overload assigns no event manager and registers no handlers. Field initializers
        /// still run, so dataForEachEvent and the string builder exist, but eventManager stays
        /// null.
        /// </summary>
        protected internal T2Telemetry(System.UIntPtr dummy) { }
		private readonly EventManager eventManager;
		/// <summary>
		/// Set to Time.realtimeSinceStartup on each LemmyInLimbo message. Until the first death it
		/// is 0, so durations measured from it count from startup.
		/// </summary>
		private float _timeOfLastDeath;
		/// <summary>
		/// Set when the GoldShop menu opens and reset after each successful in-app purchase. It is
		/// 0 until either happens.
		/// </summary>
		private float _timeOfOpenGoldScreen;
		/// <summary>
		/// Start time of a first-time intro, read by OnIntroStop to compute how long the intro ran
		/// before being skipped.
		/// </summary>
		private float _timeInIntro;

		/// <summary>
		/// Holds the enum's zero value until the first MenuShown message arrives.
		/// </summary>
		MenuShown.MenuType lastMenuOpened;

        public T2Telemetry()
        {
			eventManager = InfrastructureManager.Instance.EventManager;
			// Handlers change this same instance in place and never replace it, so the object
			// registered here stays the default payload.
			eventManager.SetDefaultPayload(dataForEachEvent);
			// Fills the shared data once so it holds current values before any handler has run.
			dataForEachEvent.Update();

            MessageSystem.Register<ExitPitStop>(OnSprintStart);
			MessageSystem.Register<LemmyInLimbo>(OnLemmyDeath);
			MessageSystem.Register<ReviveDuringLimbo>(ReviveDuringLimbo);
			MessageSystem.Register<ForfeitRevive>(ForfeitReviveDuringLimbo);
			MessageSystem.Register<SprintEnded>(SprintEnded);
            MessageSystem.Register<PickedUpItemInfo>(OnItemPickup);
			MessageSystem.Register<FreeGoldAdded>(OnFreeGoldAdded);
			MessageSystem.Register<ItemPurchased>(OnItemPurchased);
			MessageSystem.Register<IAPPurchaseDone>(OnIAPPurchase);
            MessageSystem.Register<ChallengeCompletedInfo>(OnChallengeComplete);
            MessageSystem.Register<ChallengeStartedInfo>(OnChallengeStarted);
			// BeginLayer is routed to OnEndLayer, which reports the layer that was just left as
			// Layer_Up.
			MessageSystem.Register<BeginLayer>(OnEndLayer);
            MessageSystem.Register<EggCracked>(OnEggCracked);
            MessageSystem.Register<BombActivated>(OnBombActivated);
            MessageSystem.Register<ShieldActivated>(OnShieldActivated);
            MessageSystem.Register<BezerkActivated>(OnClawActivated);
			MessageSystem.Register<MenuShown>(OnMenuShown);
			MessageSystem.Register<IdentityInitDone>(OnFirstLogin);
			MessageSystem.Register<EquippedGearChanged>(OnEquipmentChanged);
			MessageSystem.Register<AchievementWasUnlocked>(OnAchievementUnlocked);
			MessageSystem.Register<RestartedFromLayer>(OnRestartLayer);
			MessageSystem.Register<SwitchGameMode>(OnSwitchGameMode);
			MessageSystem.Register<TombstoneInfo>(OnTombstoneCracked);

			MessageSystem.Register<IntroShown>(OnIntroShown);
			MessageSystem.Register<IntroSkip>(OnIntroStop);
			MessageSystem.Register<TutorialStepStart>(OnTutorialStepStart);
			MessageSystem.Register<TutorialStepEnd>(OnTutorialStepEnd);
			MessageSystem.Register<SaveGameMerged>(OnSaveGameMerged);
			MessageSystem.Register<AdShown>(OnAdShown);
			MessageSystem.Register<FocusGained>(OnFocusGained);
			MessageSystem.Register<FocusLost>(OnFocusLost);
        }

		/// <summary>
		/// Both branches send User_AdShown. A non-null Reward marks an incentivised ad, which
		/// carries the gold reward and the name of Core.GlobalState. Otherwise only the
		/// "Interstitial" tag is sent.
		/// </summary>
		private void OnAdShown(AdShown message)
		{
			dataForEachEvent.Update();
			if (message.Reward != null)
			{
				AdShownIncentivisedPayload<string, string, string> payload = new AdShownIncentivisedPayload<string, string, string>("Incentivised", message.Reward.GoldReward.ToString(), Enum.GetName(typeof(Core.State), Core.GlobalState));
				eventManager.Event(EventType.CheckPoint, "User_AdShown", payload);
			}
			else
			{
				AdShownInterstitialPayload<string> payload = new AdShownInterstitialPayload<string>("Interstitial");
				eventManager.Event(EventType.CheckPoint, "User_AdShown", payload);
			}
		}

		private void OnSaveGameMerged(SaveGameMerged message)
		{
			dataForEachEvent.Update();
			eventManager.Event(EventType.CheckPoint, "User_CloudSaveMerged", new object());
		}

		private void OnTutorialStepStart(TutorialStepStart message)
		{
			dataForEachEvent.Update();
			TutorialStepData<int, string> payload = new TutorialStepData<int, string>(message.StepNumber, message.StepName);
			eventManager.Event(EventType.CheckPoint, "Tutorial_StepStart", payload);
		}

		private void OnTutorialStepEnd(TutorialStepEnd message)
		{
			dataForEachEvent.Update();
			TutorialStepData<int, string> payload = new TutorialStepData<int, string>(message.StepNumber, message.StepName);
			eventManager.Event(EventType.CheckPoint, "Tutorial_StepEnd", payload);
		}

		private void OnIntroStop(IntroSkip message)
		{
			// The intro flag is set here, so Intro_Skip is sent at most once per save game. It is
			// not sent at all if the intro was already marked as watched.
			if (!MonoSingleton<SessionHandler>.Instance.SaveGame.HasWatchedIntro)
			{
				MonoSingleton<SessionHandler>.Instance.SaveGame.HasWatchedIntro = true;
				dataForEachEvent.Update();
				// Example: if the intro started at 10.0 s and was skipped at 14.5 s, the payload
				// is 4.5 s.
				IntroSkipPayload<float> payload = new IntroSkipPayload<float>(Time.realtimeSinceStartup - _timeInIntro);
				eventManager.Event(EventType.CheckPoint, "Intro_Skip", payload);
			}
		}

		private void OnIntroShown(IntroShown message)
		{
			// OnIntroShown does not set HasWatchedIntro, so Intro_Start can fire on every showing
			// until a skip sets the flag. Each showing also resets _timeInIntro.
			if (!MonoSingleton<SessionHandler>.Instance.SaveGame.HasWatchedIntro)
			{
				_timeInIntro = Time.realtimeSinceStartup;
				dataForEachEvent.Update();
				eventManager.Event(EventType.CheckPoint, "Intro_Start", new object());
			}
		}

		private void OnTombstoneCracked(TombstoneInfo message)
		{
			dataForEachEvent.Update();
			// Sends the damage value held by Lemmy's health logic at the moment the tombstone is
			// collected.
			TombstonePayload<float> payload = new TombstonePayload<float>(Lemmy.Instance.healthLogic.Damage);
			eventManager.Event(EventType.CheckPoint, "Tombstone_Collected", payload);
		}

		private void OnSwitchGameMode(SwitchGameMode message)
		{
			dataForEachEvent.Update();
			GameModePayload<string> payload = new GameModePayload<string>(Enum.GetName(typeof(GameMode), message.GameMode));
			eventManager.Event(EventType.CheckPoint, "GameMode_Change", payload);
		}

		private void OnFirstLogin(IdentityInitDone message)
		{
			// Only a first-time login emits User_Created. There is no Update() call here, so the
			// default payload holds whatever the last refresh left in it.
			if (message.FirstTimeLogin)
			{
				UserCreatedPayload<int> payload = new UserCreatedPayload<int>(0);
				eventManager.Event(EventType.CheckPoint, "User_Created", payload);
			}
		}

		private void OnMenuShown(MenuShown message)
		{
			// The last opened menu is recorded for every menu, and OnEquipmentChanged reads it.
			// Only GoldShop restarts the purchase timer.
			lastMenuOpened = message.Menu;
			if (message.Menu == MenuShown.MenuType.GoldShop)
			{
				_timeOfOpenGoldScreen = Time.realtimeSinceStartup;
			}

			dataForEachEvent.Update();
			MenuOpenPayload<string> payload = new MenuOpenPayload<string>(Enum.GetName(typeof(MenuShown.MenuType), message.Menu));
			eventManager.Event(EventType.CheckPoint, "Menu_Open", payload);
		}

		private void OnSprintStart(ExitPitStop message)
        {
			// The opening pitstop produces no Sprint_Start. Only exits from later pitstops count
			// as sprint starts.
			if (message.PitStop.IsOpeningPitstop)
			{
				return;
			}

            dataForEachEvent.Update();
            SprintData data = GameFlow.currentSprint;
			string s = GetSectionEntries(data.entries);
            SprintStartPayload<Guid, string, string, string, string, string, string, string> payload = new SprintStartPayload<Guid, string, string, string, string, string, string, string>
	            (data.SprintID, 
				string.IsNullOrEmpty(s) ? "None" : s, 
				(MonoRSCSingleton<ChallengeHandler, ChallengeHandler.Creator>.Instance.ActiveChallenge != null) ? MonoRSCSingleton<ChallengeHandler, ChallengeHandler.Creator>.Instance.ActiveChallenge.challengeID : "NoChallenge",
	            LemmyVanityItemsHandler.Instance.GearAccessory.Key,
	            LemmyVanityItemsHandler.Instance.GearEye.Key,
	            LemmyVanityItemsHandler.Instance.GearTentacle.Key,
	            LemmyVanityItemsHandler.Instance.GearTrail.Key,
	            MonoRSCSingleton<ItemEffectManager, ItemEffectManager.Creator>.Instance.TemporaryItem != null ? MonoRSCSingleton<ItemEffectManager, ItemEffectManager.Creator>.Instance.TemporaryItem.Key : "NoBuff");

            eventManager.Event(EventType.CheckPoint, "Sprint_Start", payload);
			
			// Survival_Start fires only in EndlessRunner mode while PitstopExitCounter is 0. The
			// data is refreshed again before this second event.
			if (MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.EndlessRunner && GameFlow.PitstopExitCounter == 0)
			{
				dataForEachEvent.Update();
				eventManager.Event(EventType.CheckPoint, "Survival_Start", new object());
			}
        }

		private void OnLemmyDeath(LemmyInLimbo message)
		{
			// The timestamp is taken before anything else, so the revive decision and focus-loss
			// durations measure from the moment of death.
			_timeOfLastDeath = Time.realtimeSinceStartup;
			dataForEachEvent.Update();
			SprintData data = GameFlow.currentSprint;
			string s = GetSectionEntries(data.entries);
			SprintDeathPayload<Guid, string, string, int, int, int, int, int, int, string> payload = new SprintDeathPayload<Guid, string, string, int, int, int, int, int, int, string>
				(data.SprintID,
				string.IsNullOrEmpty(s) ? "None" : s,
				LevelSection.CurrentSectionID,
				SessionHandler.GameSession.ReviveDecisions,
				(int)(SessionHandler.GameSession.TimeInSession * 1000),
				IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.ReviveToken.Key), 
				IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.shieldResource.Key), 
				IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.bombResource.Key), 
				IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.bezerkResource.Key),
				Lemmy.Instance.healthLogic.deathDamageData.agressor != null ? Lemmy.Instance.healthLogic.deathDamageData.agressor.name : "Unknown");

			eventManager.Event(EventType.CheckPoint, "Sprint_Death", payload);
		}

		private void ForfeitReviveDuringLimbo(ForfeitRevive message)
		{
			// Forfeiting and reviving share SendReviveDecision and differ only in the revived
			// flag.
			SendReviveDecision(false);
		}

		private void ReviveDuringLimbo(ReviveDuringLimbo message)
		{
			SendReviveDecision(true);
		}

		private void SendReviveDecision(bool revived)
		{
			dataForEachEvent.Update();
			SprintData data = GameFlow.currentSprint;
			// The decision time is in milliseconds since the last death. Example: death at 30.0 s
			// and a decision at 32.25 s give 2250. Revive tokens still held are counted after the
			// decision.
			ReviveDecisionPayload<Guid, bool, uint, int> payload = new ReviveDecisionPayload<Guid, bool, uint, int>(data.SprintID, revived, (uint)((Time.realtimeSinceStartup - _timeOfLastDeath) * 1000), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.ReviveToken.Key));
			eventManager.Event(EventType.CheckPoint, "Sprint_ReviveDecision", payload);
		}

		private void SprintEnded(SprintEnded message)
        {
            dataForEachEvent.Update();
            SprintData data = GameFlow.currentSprint;
            // Section entries are passed straight from GetSectionEntries, which gives "None" for
            // an empty list.
            SprintCompletedPayload<Guid, string, int, int, uint> payload = new SprintCompletedPayload<Guid, string, int, int, uint>(data.SprintID, GetSectionEntries(data.entries), message.GoldRecieved, message.EyesCollected, (uint)(message.TimeInSprint * 1000));
            eventManager.Event(EventType.CheckPoint, "Sprint_Completed", payload);
        }

		private void OnItemPickup(PickedUpItemInfo message)
		{
			dataForEachEvent.Update();
			SprintData data = GameFlow.currentSprint;
			ItemPickupPayload<Guid, string, string> payload = new ItemPickupPayload<Guid, string, string>(data.SprintID, LevelSection.CurrentSectionID, message.itemKey);
			eventManager.Event(EventType.CheckPoint, "Item_Pickup", payload);
		}

        private void OnFreeGoldAdded(FreeGoldAdded message)
        {
			dataForEachEvent.Update();
			GoldReceivePayload<string, int> payload = new GoldReceivePayload<string, int>(message.Reason, message.AmountAdded);
			eventManager.Event(EventType.CheckPoint, "Gold_Receive", payload);
		}

		private void OnItemPurchased(ItemPurchased message)
		{
			dataForEachEvent.Update();
			// An empty or null ItemBundleKey means a single offer. Otherwise the bundle payload
			// adds the bundle key. Both send Gold_Spend, and the total is free plus paid gold.
			// Example: 30 free and 20 paid give 50.
			if (string.IsNullOrEmpty(message.Offer.ItemBundleKey))
			{
				GoldSpendPayload<string, string, int, int, int> payload = new GoldSpendPayload<string, string, int, int, int>(Core.GlobalState.ToString(), message.Offer.Key, message.FreeGoldSpend + message.PaidGoldSpend, message.FreeGoldSpend, message.PaidGoldSpend);
				eventManager.Event(EventType.CheckPoint, "Gold_Spend", payload);
			}
			else
			{
				GoldSpendBundlePayload<string, string, string, int, int, int> payload = new GoldSpendBundlePayload<string, string, string, int, int, int>(Core.GlobalState.ToString(), message.Offer.Key, message.Offer.ItemBundleKey, message.FreeGoldSpend + message.PaidGoldSpend, message.FreeGoldSpend, message.PaidGoldSpend);
				eventManager.Event(EventType.CheckPoint, "Gold_Spend", payload);
			}
		}

		private void OnIAPPurchase(IAPPurchaseDone message)
		{
			// Failed or cancelled purchases send nothing and leave the gold screen timer
			// untouched.
			if (message.Status != IAPPurchaseDone.PurchaseStatus.Success)
				return;

			dataForEachEvent.Update();
			// The third value is whole seconds since the gold shop opened or since the last
			// successful purchase, truncated by the int cast.
			GoldPurchasePayload<string, int, int, int, int, int, int> payload = new GoldPurchasePayload<string, int, int, int, int, int, int>(Core.GlobalState.ToString(), message.Offer.Quantity, (int)(Time.realtimeSinceStartup - _timeOfOpenGoldScreen), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.ReviveToken.Key), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.shieldResource.Key), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.bombResource.Key), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.bezerkResource.Key));

			// The timer is reset after the payload is built, so a second purchase without
			// reopening the shop measures from this purchase.
			_timeOfOpenGoldScreen = Time.realtimeSinceStartup;
			eventManager.Event(EventType.CheckPoint, "Gold_Purchase", payload);
		}

		private void OnChallengeComplete (ChallengeCompletedInfo message){
		    dataForEachEvent.Update();
			// The third payload value is always sent as 0.
			ChallengeCompletedPayload<string, string, int> payload = new ChallengeCompletedPayload<string, string, int>(message.challenge.challengeID, message.challenge.reward.name, 0);
			eventManager.Event(EventType.CheckPoint, "Challenge_Completed", payload);
        }

        private void OnChallengeStarted(ChallengeStartedInfo message)
        {
            dataForEachEvent.Update();
            ChallengeStartedPayload<string> payload = new ChallengeStartedPayload<string>(message.challenge.challengeID);
			eventManager.Event(EventType.CheckPoint, "Challenge_Start", payload);
        }

		private void OnEndLayer(BeginLayer message)
		{
			dataForEachEvent.Update();
			// Layer is overwritten after Update() so the event names the layer just finished.
			// Example: beginning layer 3 reports Layer 2. The payload's second value is fixed at
			// 0.
			dataForEachEvent.Layer = message.LayerIndex - 1;
			SprintData data = GameFlow.currentSprint;
			LayerUpPayload<Guid, int, int, int, int, int> payload = new LayerUpPayload<Guid, int, int, int, int, int>(data.SprintID, 0, IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.ReviveToken.Key), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.shieldResource.Key), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.bombResource.Key), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.bezerkResource.Key));
			eventManager.Event(EventType.CheckPoint, "Layer_Up", payload);
		}

        private void OnEggCracked(EggCracked message)
        {
            dataForEachEvent.Update();
			EggCrackedPayload<string, string> payload = new EggCrackedPayload<string, string>(message.Egg.Key, message.Reward.name);

			eventManager.Event(EventType.CheckPoint, "Egg_Cracked", payload);
        }

        private void OnClawActivated(BezerkActivated message)
        {
            SendPowerActivated("Bezerk");
        }

        private void OnShieldActivated(ShieldActivated message){
            SendPowerActivated("Shield");
        }

        private void OnBombActivated(BombActivated message){
            SendPowerActivated("Bomb");
        }

        /// <summary>
        /// All three power handlers funnel through here with a fixed name. The counts cover shield,
        /// bomb and bezerk resources but not revive tokens.
        /// </summary>
        private void SendPowerActivated(string name)
        {
            dataForEachEvent.Update();

            PowerUsedPayload<string, string, int, int, int> payload = new PowerUsedPayload<string, string, int, int, int>(LevelSection.CurrentSectionID, name, IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.shieldResource.Key), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.bombResource.Key), IdentityHandler.Vault.Count(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.bezerkResource.Key));
			eventManager.Event(EventType.CheckPoint, "Power_Used", payload);   
        }

		private void OnFocusLost(FocusLost message)
		{
			dataForEachEvent.Update();
			// Focus events go through TelemetryEvents rather than eventManager. The int cast
			// truncates the seconds since the last death, or since startup if no death has
			// happened yet.
			TelemetryEvents.ClientFocusLost(Core.GlobalState.ToString(), (int)(Time.realtimeSinceStartup - _timeOfLastDeath));
		}

		private void OnFocusGained(FocusGained message)
		{
			// No Update() call is made before this event.
			TelemetryEvents.ClientFocusGained(Core.GlobalState.ToString());
		}

		private void OnEquipmentChanged(EquippedGearChanged message)
		{
			dataForEachEvent.Update();
			// The third value is true whenever the last menu shown was not the Gear menu.
			GearChangePayload<string, string, bool> payload = new GearChangePayload<string, string, bool>(message.OldItem.Key, message.NewItem.Key, lastMenuOpened != MenuShown.MenuType.Gear);
			eventManager.Event(EventType.CheckPoint, "Gear_Change", payload);
		}

		private void OnAchievementUnlocked(AchievementWasUnlocked message)
		{
			dataForEachEvent.Update();
			AchievementPayload<string> payload = new AchievementPayload<string>(message.Achievement.Name);
			eventManager.Event(EventType.CheckPoint, "Achievement_Unlocked", payload);
		}

		private void OnRestartLayer(RestartedFromLayer message)
		{
			dataForEachEvent.Update();
			// Reports the tier number the player restarted from.
			LayerReplayPayload<int> payload = new LayerReplayPayload<int>(message.NewStartingTier.TierNumber);
			eventManager.Event(EventType.CheckPoint, "Layer_Replay", payload);
		}

		/// <summary>
		/// Joins entries with a comma after each one. Example: ["A","B"] gives "A,B,". An empty
		/// list gives "None". The one builder is reused across calls and cleared first, so only the
		/// returned string survives.
		/// </summary>
		string GetSectionEntries(List<string> entries)
		{
			_stringBuilder.Length = 0;
			for (int i = 0; i < entries.Count; i++)
			{
				_stringBuilder.Append(entries[i]);
				_stringBuilder.Append(",");
			}

			return _stringBuilder.Length > 0 ? _stringBuilder.ToString() : "None";
		}

		/// <summary>
		/// A single instance shared by every handler and registered as the default payload in the
		/// constructor.
		/// </summary>
		readonly DataSentWithEachEvent dataForEachEvent = new DataSentWithEachEvent();
		/// <summary>
		/// Starts with a capacity of 200 characters to limit reallocations while section lists are
		/// joined.
		/// </summary>
		readonly StringBuilder _stringBuilder = new StringBuilder(200);

		/// <summary>
		/// Mutable fields filled by Update() and sent with every event as the default payload.
		/// </summary>
		public class DataSentWithEachEvent
		{
			public DataSentWithEachEvent() { }
			/// <summary>
			/// This overload leaves every field at its default value until Update() runs.
			/// </summary>
			protected internal DataSentWithEachEvent(System.UIntPtr dummy) { }
			public int Layer;
			public int EyeCount;
			public int EyesToNextLayer;
			public int TotalGold;
			public int FreeGold;
			public int PaidGold;
			public int SessionDeathCount;
			public Guid RunID;
			public int XboxFriends;
			public int Difficulty;
			public string GameMode;

			/// <summary>
			/// Reads the current tier, session, vault and section each time it runs, so the values
			/// are only as fresh as the last call.
			/// </summary>
			public void Update()
			{
				SprintTier tier = SprintTier.CurrentTier;

				Layer = tier.TierNumber;
				EyeCount = SessionHandler.GameSession.RippedEyes;
				// Example: 50 eyes required and 35 ripped give 15. The value goes negative once
				// the collected eyes exceed the requirement.
				EyesToNextLayer = tier.RequiredEyesToComplete - EyeCount;
				FreeGold = IdentityHandler.Vault.FreeCoins;
				PaidGold = IdentityHandler.Vault.PaidCoins;
				// Computed after FreeGold and PaidGold are read, so it is their sum from the same
				// refresh.
				TotalGold = FreeGold + PaidGold;
				SessionDeathCount = SessionHandler.DeathsThisSession;
				RunID = SessionHandler.GameSession.RunID;
				XboxFriends = MonoSingleton<SessionHandler>.Instance.NumberOfFriends;
				// -1 stands for "no current section". Otherwise the section's difficulty is cast
				// to int.
				Difficulty = LevelSection.CurrentSection != null ? (int)(LevelSection.CurrentSection.difficulty) : -1;
				GameMode = MonoSingleton<SessionHandler>.Instance.GameMode.ToString();
			}
		}


    }
}
