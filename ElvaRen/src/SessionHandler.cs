/*
 * Keeps the sprint and game session objects and the save game, and turns gameplay events into
 * vault credits, highscores and saves. Awake creates both sessions, loads the save locally, fills
 * in default vanity items and registers handlers with the message system. A successful login then
 * triggers a cloud load through SaveGameHelper. Deaths, limbo, pitstops and level finishes cash in
 * collected gold and items, record scores and save. The daily multiplier starts enabled, and the
 * shown code only ever switches it off.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using Lift.Infrastructure;

using JsonFx.Json;

using ElvaRen.Framework;
using ElvaRen.LevelSections;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Messages.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;
using static ElvaRen.Messages.Tentacles2Touch.IdentityMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.SprintFlow;
using ElvaRen.Messages.Tentacles2Touch.WindowsMessages;
using ElvaRen.Tentacles2Touch;

public class SessionHandler : MonoSingleton<SessionHandler>
{
	/// <summary>
	/// Incremented once for each LemmyDeath message.
	/// </summary>
	public static int DeathsThisSession = 0;
	
	private SprintSession sprintSession;
	private GameSession gameSession;
	
	/// <summary>
	/// These static accessors go through Instance, so they only work once the singleton exists.
	/// </summary>
	public static SprintSession SprintSession { get { return Instance.sprintSession; } }
	public static GameSession GameSession { get { return Instance.gameSession; } }
	public bool WasLastCloudSaveSuccessfull { get; private set; }
	
	public DateTime LastCloudSaveTime { get; private set; }
	
	public bool ForceIntroOnRestart { get; set; }
	public GameMode GameMode { get; set; }
	
	private SaveGameHelper _saveGameHelper;
	
	public int NumberOfFriends { get; private set; }
	
	protected override void Awake()
	{
		base.Awake();
		// -1 means no leaderboard has arrived yet. UpdateHighscore replaces it with the number of
		// rows that belong to other people.
		NumberOfFriends = -1;
		
		sprintSession = new SprintSession();
		gameSession = new GameSession();

		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
		
		_saveGameHelper = new SaveGameHelper(this);
		
		// This must run before CheckVanityDefaults, because that method reads SaveGame, which
		// comes from the helper's loaded game.
		_saveGameHelper.LoadLocal();
		
		CheckVanityDefaults();
		
		MessageSystem.Register<VaultChanged>(VaultChanged,this);

		MessageSystem.Register<LiftLoginDone>(LiftLoginDone, this);
		MessageSystem.Register<IdentityInitDone>(LiftInitDone, this);
		
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.SessionMessages.SaveGame>(OnSaveGame, this);
		
		MessageSystem.Register<SavegameLoadDone>(SaveGameLoaded, this);

		MessageSystem.Register<CloudSaveResult>(OnCloudSave, this);
		MessageSystem.Register<ReceivedLeaderboard>(UpdateHighscore, this);
		MessageSystem.Register<ConnectionSucceeded>(ConnectionSucceeded, this);
		
		MessageSystem.Register<OnFinishLevel>(OnFinishLevel, this);
		
		MessageSystem.Register<LemmyDeath>(LemmyDeath, this);
		MessageSystem.Register<LemmyInLimbo>(LemmyInLimbo, this);

		MessageSystem.Register<ResetSprintFlow>(OnResetSprintFlow, this);
		
		MessageSystem.Register<SwitchGameMode>(OnSwitchGameMode, this);
		
		MessageSystem.Register<IAPPurchaseDone>(OnIAPDone, this);
		
		MessageSystem.Register<OnSectionEnter>(OnSectionEnter, this);
		
		MessageSystem.Register<NetworkStatusChanged>(OnNetworkStatusChanged, null);
		
		// MinValue means no cloud save has succeeded yet. Only OnCloudSave sets a real time.
		LastCloudSaveTime = DateTime.MinValue;
	}
	
	/// <summary>
	/// Entering a section spawns the enemies of the section after it. With three sections, entering
	/// index 2 gives 3 &lt; 3, so nothing spawns. A section that is not in the list gives IndexOf
	/// -1, which makes section 0 the one that spawns.
	/// </summary>
	private void OnSectionEnter(OnSectionEnter message)
	{
		List<LevelSection> sections = LevelSectionSequencer.LevelSections;
		if (sections != null)
		{
			int indexOf = sections.IndexOf(message.Section);
			if (indexOf + 1 < sections.Count)
			{
				StartCoroutine(SpawnEnemies(sections[indexOf + 1]));
			}
		}
	}
	
	/// <summary>
	/// Waits two frames, then spawns one enemy every two frames until SpawnEnemy returns false, so
	/// the spawns are spread over several frames.
	/// </summary>
	private IEnumerator SpawnEnemies(LevelSection section)
	{
		yield return null;
		yield return null;
		while (section.SpawnEnemy())
		{
			yield return null;
			yield return null;
		}
	}

	public static bool IsOnline { get; private set; }
	
	private void OnNetworkStatusChanged(NetworkStatusChanged message)
	{
		IsOnline = message.IsOnline;
	}
	
	
	public SaveGame SaveGame { get { return _saveGameHelper.Game; } }
	
	/// <summary>
	/// The message contents are ignored. It only rebroadcasts two PlayMaker events.
	/// </summary>
	private static void VaultChanged(ElvaRen.Messages.CommerceMessages.VaultChanged message)
	{
		PlayMakerFSM.BroadcastEvent("OnVaultChanged");
		PlayMakerFSM.BroadcastEvent("VaultUpdated");
	}
	
	#region Session Stuff
	/// <summary>
	/// Credits sprint gold to the vault as "SprintGold", resets it, then grants each picked-up
	/// consumable. Eggs and hammers the vault already has hit continue, so they get no award
	/// message and no Give. Other categories are given once per pickup.
	/// </summary>
	public void CashInLevelSession()
	{
		uint noMoreGold = (uint)sprintSession.Gold;
		
		IdentityHandler.Vault.Credit("SprintGold", noMoreGold, false);
		sprintSession.ResetGold();
		
		for (int i = 0; i < sprintSession.pickedUpConsumables.Count; i++)
		{
			string itemKey = sprintSession.pickedUpConsumables[i];
			ItemType item = ItemLibrary.Item<ItemType>(itemKey);
			if (item == null) continue;
			
			switch (item.Category)
			{
				case ItemCategory.Egg:
					if (IdentityHandler.Vault.Has(item.Key)) continue;
					MessageSystem.Send(new AwardEgg(itemKey));
					break;
				case ItemCategory.Hammer:
					if (IdentityHandler.Vault.Has(item.Key)) continue;
					MessageSystem.Send(new AwardHammer(itemKey));
					break;
			}
			IdentityHandler.Vault.Give(item, 1);
		}
		sprintSession.pickedUpConsumables.Clear();
	}
	
	/// <summary>
	/// A failed save clears the success flag but keeps the last successful time.
	/// </summary>
	private void OnCloudSave(CloudSaveResult message)
	{
		this.WasLastCloudSaveSuccessfull = message.Success;
		if (message.Success)
		{
			this.LastCloudSaveTime = DateTime.Now;
		}
	}
	
	/// <summary>
	/// Campaign posts the stored best score, while endless posts this run's score. The run's eye
	/// count subtracts the tier's starting eyes. For example, 120 ripped eyes on a tier that starts
	/// at 50 gives 70.
	/// </summary>
	public void CheckInScore(bool resetSavedSession)
	{
		if (GameMode == GameMode.Campaign)
		{
			if (SaveGame.Highscore < gameSession.RippedEyes) 
			{
				SaveGame.Highscore = gameSession.RippedEyes;
			}
			
			MessageSystem.Send(new PostHighscore(SaveGame.Highscore, GameMode.Campaign));
		}
		else
		{
			if (SaveGame.EndlessHighscore < gameSession.RippedEyes) 
			{
				SaveGame.EndlessHighscore = gameSession.RippedEyes;
			}
			
			MessageSystem.Send(new PostHighscore(gameSession.RippedEyes, GameMode.EndlessRunner));
		}
		
		int eyescollected = (gameSession.RippedEyes - gameSession.initialTier.GetStartEyes());

		SaveGame.PlayerStats.MostEyesEatenInRun =
			Math.Max(
				eyescollected, SaveGame.PlayerStats.MostEyesEatenInRun);
		
		// True clears the saved session, as after a death. False stores the run so it can be
		// resumed.
		if (resetSavedSession)
		{
			gameSession.ResetSavedSession(SaveGame);
		}
		else
		{
			gameSession.SaveToSavegame(SaveGame);
		}
	}
	#endregion
	
	/// <summary>
	/// On a failed login it marks the initial cloud load as done and sends both load-done messages
	/// with false, so anything waiting on them carries on with local data.
	/// </summary>
	private void LiftLoginDone(LiftLoginDone signal)
	{
		if (signal.Status == LoginStatus.LoginSuccess)
		{
			_saveGameHelper.LoadCloud(false, false);
		}
		else
		{
			DailyMultiplierEnabled = false;
			_saveGameHelper.TryCloudReloginLater();

			SaveGameHelper.InitialCloudLoadDone = true;
			MessageSystem.Send(new SavegameLoadDone(false));
			MessageSystem.Send(new CloudLoadDone(false));
		}
	}


    /// <summary>
    /// Revive tokens are given only on the first login.
    /// </summary>
    private void LiftInitDone(IdentityInitDone message)
    {
	    if (message.FirstTimeLogin)
	    {
		    IdentityHandler.Vault.Give(ItemLibrary.Instance.ReviveToken,
			    TweakableData.Instance.initialReviveTokens);
	    }
    }

    private void ConnectionSucceeded(ConnectionSucceeded message)
	{
		SaveGame.AddSocialIdentity(message.Me);
	}

	/// <summary>
	/// Clears the local profile and challenges, then loads from the cloud with both flags set.
	/// </summary>
	public void ReloadGame()
	{
		_saveGameHelper.Reset();
		ChallengeHandler.Reset();
		
		_saveGameHelper.LoadCloud(true, true);
	}
	
	public void LoadCloud(bool resetAfterLoad, bool forceTakeCloudSave)
	{
		_saveGameHelper.LoadCloud(resetAfterLoad, forceTakeCloudSave);
	}
	
	#region Low Level Stuff
	/// <summary>
	/// For every VanityType, an empty active slot gets the default item, and the default is given
	/// to the vault on each call. It runs in Awake and after every save-game load.
	/// </summary>
	private void CheckVanityDefaults()
	{
		//Make sure we always have a default vanity
		foreach (VanityType vanityType in Enum.GetValues(typeof(VanityType)))
		{
			ItemTypeGear gearType = ItemLibrary.Instance.GetDefaultItem(vanityType);
		
			if (String.IsNullOrEmpty(SaveGame.activeVanityItems[vanityType]))
			{
				SaveGame.activeVanityItems[vanityType] = gearType.Key;
			}
			
			IdentityHandler.Vault.Give(gearType, 1);
		}
	}
	
	/// <summary>
	/// The coin doubler is disabled if it was already given today during a different run. Otherwise
	/// today's server date is recorded as the day it was given.
	/// </summary>
	private void SaveGameLoaded(SavegameLoadDone message)
    {
		CheckVanityDefaults();
		MessageSystem.Send(new PostHighscore(SaveGame.Highscore, GameMode.Campaign));
		
        if (_dailyMultiplierEnabled)
        {
            if (SaveGame.CoinDoubleLastGivenRun != SaveGame.CurrentRunID
                && SaveGame.CoinDoublerLastGiven.Date == ServerTime.UtcNow.Date)
            {
                DailyMultiplierEnabled = false;
            }
            else
            {
                SaveGame.CoinDoublerLastGiven = ServerTime.UtcNow.Date;
            }
        }
    }
	
	private void OnSaveGame(ElvaRen.Messages.Tentacles2Touch.SessionMessages.SaveGame message)
	{
		Save(message.LocalOnly);
	}
	
	/// <summary>
	/// The real save is passed as the completion callback of BeforeSave.
	/// </summary>
	public void Save(bool offlineSaveOnly = false)
	{
		MessageSystem.Send(new BeforeSave(), () =>
		{
			_saveGameHelper.Save(offlineSaveOnly);
		});
	}
	
	public void ResetProfile()
	{
		_saveGameHelper.Reset();
		ChallengeHandler.Reset();
	}
	#endregion	

    /// <summary>
    /// rank goes up for every row that is not the player, wherever it sits, so it ends as the count
    /// of other people's rows. Only the campaign leaderboard can raise the local Highscore.
    /// </summary>
    private void UpdateHighscore(ReceivedLeaderboard message)
    {
        int rank = 0;
        foreach (LeaderboardRow row in message.Rows)
        {
            if (IdentityHandler.Instance.IsThisMe(row.Person))
            {
                if (message.Leaderboard == GameMode.Campaign)
                {
                    if (SaveGame.Highscore < row.Score)
                    {
                        SaveGame.Highscore = (int)row.Score;
                    }
                }
            }
            else
            {
                rank++;
            }
        }
        
        NumberOfFriends = rank;
    }

    #region SprintFlow stuff
    private void OnResetSprintFlow(ResetSprintFlow message)
    {
        ResetSession(message.StartingTier);
    }
	
	/// <summary>
	/// Campaign starts the run with the tier's required eyes as its score. Endless always starts at
	/// EndlessTier with 0.
	/// </summary>
	public void ResetSession(SprintTier startingTier)
	{
		sprintSession.ResetGold();
		SprintTier.ReleaseShownTier();
		if (GameMode == GameMode.Campaign)
		{
			gameSession.ResetRun(startingTier, startingTier.EyesRequiredToGetToThisTier);
		}
		else
		{
			gameSession.ResetRun(TweakableData.Instance.EndlessTier, 0);
		}
		gameSession.TombstonesPickedUp = 0;
		sprintSession.ResetPickedUpConsumables();
	}
	
	/// <summary>
	/// Both sessions are advanced every frame while the singleton is active.
	/// </summary>
	private void Update()
	{
		sprintSession.Update();
		gameSession.Update();
	}

	/// <summary>
	/// Clears the saved session first. It then sends a local-only save whose callback writes the
	/// current session back into the save game.
	/// </summary>
	private void LemmyInLimbo(LemmyInLimbo message)
	{
		gameSession.ResetSavedSession(SaveGame);
		MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.SaveGame(true), SaveSessionProgress);
	}

	/// <summary>
	/// A death disables the daily multiplier, checks in the score with the saved session cleared,
	/// and saves locally.
	/// </summary>
	private void LemmyDeath(LemmyDeath message)
	{
		SessionHandler.DeathsThisSession++;
		DailyMultiplierEnabled = false;
		CheckInScore(true);
		MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.SaveGame(true));
	}
	
	private void OnSwitchGameMode(SwitchGameMode message)
	{
		GameMode = message.GameMode;
		// Endless restarts at EndlessTier, and campaign restarts at the highest tier reached.
		Core.RestartLevel(message.GameMode == GameMode.EndlessRunner ? TweakableData.Instance.EndlessTier : SprintTier.HighestTierReached);
	}
	#endregion

	
	#region Sprint Flow Messages
	public void BeforeReviveFlow()
	{
		CashInLevelSession();
	}


	public void ResetRun(SprintTier initialTier, int score)
	{
		gameSession.ResetRun(initialTier, score);
	}

	public void BeforePrePitstop()
	{
		// Gold and eyes are read before CashInLevelSession resets the gold.
		int goldCollected = sprintSession.TotalGoldThisSprint;
		int eyescollected = gameSession.RippedEyes;
		
		gameSession.NewTierReached = false;
		gameSession.FirstTimeNewTierReached = false;
		CashInLevelSession();
		SprintTier currentTier = SprintTier.CurrentTier;
		// The player advances only with enough eyes and an existing next tier.
		// FirstTimeNewTierReached is true when ActiveTier++ changed HighestTierReached.
		if (gameSession.RippedEyes >= currentTier.RequiredEyesToComplete)
		{
			SprintTier nextTier = currentTier.NextTier();
			
			if (nextTier != null)
			{
				SprintTier.FreezeShownTier();
				
				int highestReachedBefore = SaveGame.HighestTierReached;

				SaveGame.ActiveTier++;
				gameSession.FirstTimeNewTierReached = SaveGame.HighestTierReached != highestReachedBefore;
				gameSession.NewTierReached = true;
				
				MessageSystem.Send(new EndLayer((int)sprintSession.TimeInSprint, true));
				MessageSystem.Send(new BeginLayer(nextTier.TierNumber));

				// This reset comes after EndLayer, so after a tier change SprintEnded below
				// reports a time of 0.
				sprintSession.TimeInSprint = 0;
			}
		}

		MessageSystem.Send(new SprintEnded(goldCollected, eyescollected, sprintSession.TimeInSprint));

		CheckInScore(false);
		Save(false);
	}

	
	#endregion

    private void OnFinishLevel(OnFinishLevel message)
    {
        CashInLevelSession();
		Save(true);
    }

    private bool _dailyMultiplierEnabled = true;
    /// <summary>
    /// The getter is true only when the flag is set, the player has been in the pitstop and the
    /// current tier is the highest reached. Each false assignment sends DisableDailyMultilpier
    /// again.
    /// </summary>
    public bool DailyMultiplierEnabled
    {
        get
        {
	        SprintTier tier = SprintTier.CurrentTier;
            bool isInLastTier = tier == SprintTier.HighestTierReached;
            
            return _dailyMultiplierEnabled && SaveGame.HasBeenInPitstop && isInLastTier;
        }
        set
        {
            _dailyMultiplierEnabled = value;
            
            if (_dailyMultiplierEnabled == false)
            {
                MessageSystem.Send(new DisableDailyMultilpier());
            }
        }
    }
    
    /// <summary>
    /// For gold offers, VIPMultiplier is raised to the largest ScoreEffect multiplier. It is never
    /// lowered.
    /// </summary>
    private void OnIAPDone(IAPPurchaseDone message)
    {
        ItemTypeGold goldItem = message.Offer as ItemTypeGold;
        if (goldItem != null)
        {
            for (int i = 0; i < goldItem.ItemEffects.Length; i++)
            {
                ScoreEffect idle = goldItem.ItemEffects[i] as ScoreEffect;
                if (idle != null)
                {
		            SaveGame.VIPMultiplier = Mathf.Max(SaveGame.VIPMultiplier, idle.VIPMultiplier);
                }
            }
        }
    }
    
	/// <summary>
	/// Used as the completion callback of the local save sent from LemmyInLimbo.
	/// </summary>
	private void SaveSessionProgress()
    {
	    this.gameSession.SaveToSavegame(SaveGame);
    }
}
