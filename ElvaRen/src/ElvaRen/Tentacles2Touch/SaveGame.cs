using System;
using System.Collections.Generic;
using Assets.Code.Framework.Social;
using Lift.Infrastructure;
using UnityEngine;

/// <summary>
/// The player's saved game: progress, settings, the state of a run in progress and which one-time
/// messages were shown. SaveGameHelper writes it as JSON to the local encrypted file and to the
/// cloud; a fresh instance is the state of a new player.
/// </summary>
[Serializable]
public class SaveGame
{
	/// <summary>
	/// What the egg spawner placed in a sprint; the last few are kept in eggSpawnHistory.
	/// </summary>
	public enum EggSpawnType
	{
		NoSpawn,
		Egg,
		Hammer,
		ReviveToken
	}

	// Progress
	public int Highscore;
	public int EndlessHighscore;
	public int HighestTierReached;
	private int _activeTier;
	public bool HasBeenInPitstop;
	public float VIPMultiplier;
	public string VaultData;
	public Dictionary<VanityType, string> activeVanityItems = new Dictionary<VanityType, string>();
	public PlayerStats PlayerStats = new PlayerStats();
	public int TombstonesPickedUp;
	public int LastCampaignLeaderboardScore;
	public int LastEndlessLeaderboardScore;

	// Powers
	public bool BombsUnlocked;
	public bool ShieldUnlocked;
	public bool BezerkUnlocked;
	public bool BombTutorialShown;
	public bool ShieldTutorialShown;
	public bool BezerkTutorialShown;

	// Challenges
	public List<string> completedChallenges = new List<string>();
	public ActiveChallengeData activeChallenge;
	public int ProceduralKillWithoutDamageChallengeCount;
	public int ProceduralTakeDamageChallengeCount;
	public int ProceduralGainMultiplierChallengeCount;

	// The run in progress; CurrentRunEyes -1 means there is none to resume.
	public int CurrentRunEyes = -1;
	public int CurrentRunDuration;
	public float CurrentRunDamage;
	public float CurrentRunMultiplier;
	public int CurrentPickedUpTombstones;
	public Guid CurrentRunID;
	public int CurrentPistops;
	public int CurrentReviveDecisions;

	// Coin doubler and ads
	public Guid CoinDoubleLastGivenRun;
	public DateTime CoinDoublerLastGiven;
	public DateTime AdsDisabledUntil;
	public DateTime LastWatchedAd;

	// Settings
	public bool MusicOn = true;
	public bool SoundOn = true;
	public bool ToastNotificationsEnabled = true;

	// Messages and tutorials shown once
	public bool HasWatchedIntro;
	public bool HasGottenRateRequest;
	public bool HasGottenFacebookRequest;
	public bool HasGottenXBOXRequest;
	public int LastNewInGameTextHash;
	public int CurrentTip;
	public bool HasReplacedTempItem;
	public bool HasBoughtTempItem;
	public bool HasHealedInShop;
	public bool RareItemsHasCrownsShown;
	public bool FirstEggHammerMatchShown;
	public int IntroductionToGearCategoriesTimesShown;
	public bool IntroductionToRandomShopSelectionShown;
	public bool IntroTokenAwarded;

	public List<EggSpawnType> eggSpawnHistory = new List<EggSpawnType>();

	/// <summary>
	/// Per platform (the engine's platform name) data of the players who played there.
	/// </summary>
	public Dictionary<string, PlatformSaveData> PlatformData = new Dictionary<string, PlatformSaveData>();

	/// <summary>
	/// The id of the account of each social network this save belongs to.
	/// </summary>
	public Dictionary<SocialAccount, string> SocialIdentities = new Dictionary<SocialAccount, string>();

	public SaveGame()
	{
		foreach (VanityType vanityType in Enum.GetValues(typeof(VanityType)))
		{
			activeVanityItems[vanityType] = null;
		}
	}

	/// <summary>
	/// The tier the player plays; raising it past HighestTierReached raises that too.
	/// </summary>
	public int ActiveTier
	{
		get { return _activeTier; }
		set
		{
			_activeTier = value;
			HighestTierReached = Math.Max(HighestTierReached, value);
		}
	}

	public PlatformSaveData GetPlatformSaveData()
	{
		string platform = Application.platform.ToString();
		PlatformSaveData data;
		if (!PlatformData.TryGetValue(platform, out data))
		{
			data = new PlatformSaveData();
			PlatformData[platform] = data;
		}
		return data;
	}

	public void AddSocialIdentity(Person person)
	{
		SocialIdentities[person.Network] = person.Id;
	}

	public bool HasSocialIdentity(Person person)
	{
		string id;
		return SocialIdentities.TryGetValue(person.Network, out id) && id == person.Id;
	}

	/// <summary>
	/// True when this save belongs to another account of the person's network.
	/// </summary>
	public bool SocialIdentityMismatch(Person person)
	{
		string id;
		return SocialIdentities.TryGetValue(person.Network, out id) && id != person.Id;
	}
}

[Serializable]
public class PlayerStats
{
	public int HighestMultiplier;
	public int MostDamageTakenInOneRun;
	public int MostEyesEatenInRun;
	public int MostEyesRippedInBezerk;
	public int TotalDeaths;
	public List<string> SectionsVisited = new List<string>();
}

[Serializable]
public class PlatformSaveData
{
	public bool HasShownCrossPromotion;
}

/// <summary>
/// The challenge running when the game was saved, and how far it got.
/// </summary>
[Serializable]
public class ActiveChallengeData
{
	public string challengeID;
	public int progress;
}
