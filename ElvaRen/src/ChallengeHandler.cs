/*
 * Tracks one active challenge and mirrors it into the session save game. Challenges come from the
 * serialized challengeLibrary, or from three blueprint objects that are rewritten in place as
 * numbered procedural challenges once the library has nothing eligible left. Save-load,
 * game-mode-switch, before-save and pit-stop messages drive the lifecycle. A load, or a switch
 * away from the endless runner, rebuilds the challenge from the save. Completion records the ID in
 * completedChallenges, and opening the pit stop destroys challenges finished since the last clear.
 * StartOrGetChallenge only instantiates; an instance becomes active through RegisterChallenge.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.InGameInfo;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using UnityEngine;
using UnityEngine.Serialization;

public class ChallengeHandler : MonoRSCSingleton<ChallengeHandler, ChallengeHandler.Creator>
{
	public struct Creator : SingletonCreator
	{
		public string ResourcePath => "Core/RSC_ChallengeHandler";
	}

	private const string ProceduralKillEnemyID = "ProceduralKillEnemy";

	private const string ProceduralTakeDamageID = "ProceduralTakeDamage";

	private const string ProceduralReachMultiplierID = "ProceduralReachMultiplier";

	/// <summary>
	/// Authored challenges, searched by ID and by GetNextChallenge; each procedural blueprint is
	/// appended on first use, so the list can grow at run time.
	/// </summary>
	public List<BaseChallenge> challengeLibrary;

	private BaseChallenge activeChallenge;

	/// <summary>
	/// Blueprint objects, not clones: each Create method overwrites challengeID and maxProgress on
	/// the same object, so it only ever describes the latest numbered challenge of its kind.
	/// </summary>
	public ChallengeSingleRunKillEnemy ProceduralKillEnemyBlueprint;

	public ChallengeSingleRunTakeDamage ProceduralTakeDamageBlueprint;

	public BaseChallenge ProceduralReachMultiplierBluePrint;

	/// <summary>
	/// Last completed challenge, held until GetAndClearCompletedChallenge hands it out once.
	/// </summary>
	public BaseChallenge completedChallenge;

	/// <summary>
	/// Completed instances waiting to be destroyed once the pit-stop menu has fully opened; Reset
	/// empties the list without destroying them.
	/// </summary>
	private readonly List<BaseChallenge> completedChallengesThisSprint = new List<BaseChallenge>();

	public BaseChallenge ActiveChallenge => activeChallenge;

	protected override void Awake()
	{
		base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(base.gameObject);
		Initialize();
	}

	private void Initialize()
	{
		MessageSystem.Register<SavegameLoadDone>(OnSavegameLoaded, base.gameObject);
		MessageSystem.Register<BeforeSave>(ConsolidateSavegame, base.gameObject);
		MessageSystem.Register<OnPitStopMenuFullyOpened>(OnPitStopMenuFullyOpened, base.gameObject);
		MessageSystem.Register<SwitchGameMode>(OnSwitchGameMode, base.gameObject);
		// If a save game was loaded before these handlers were registered, that load message was
		// missed, so it is replayed with new data to build the challenge now.
		if (MonoSingleton<SessionHandler>.IsLoaded && MonoSingleton<SessionHandler>.Instance.SaveGame != null)
		{
			OnSavegameLoaded(new SavegameLoadDone(hasNewData: true));
		}
	}

	private void OnSwitchGameMode(SwitchGameMode message)
	{
		// Unity's Destroy takes effect at frame end, after which the field compares equal to null;
		// a later switch to another mode then rebuilds the challenge from the save.
		if (message.GameMode == GameMode.EndlessRunner)
		{
			if (activeChallenge != null)
			{
				UnityEngine.Object.Destroy(activeChallenge.gameObject);
			}
		}
		else if (activeChallenge == null)
		{
			CreateChallengesFromSaveGame(MonoSingleton<SessionHandler>.Instance.SaveGame);
		}
	}

	private void OnSavegameLoaded(SavegameLoadDone message)
	{
		// A load without new data keeps the current challenge.
		if (message.HasNewData)
		{
			CreateChallengesFromSaveGame(MonoSingleton<SessionHandler>.Instance.SaveGame);
		}
	}

	/// <summary>
	/// Destroys the active instance and forgets it and the pending sprint list; instances still in
	/// that list are not destroyed here.
	/// </summary>
	public static void Reset()
	{
		if (MonoRSCSingleton<ChallengeHandler, Creator>.Instance.activeChallenge != null)
		{
			UnityEngine.Object.Destroy(MonoRSCSingleton<ChallengeHandler, Creator>.Instance.activeChallenge.gameObject);
		}
		MonoRSCSingleton<ChallengeHandler, Creator>.Instance.activeChallenge = null;
		MonoRSCSingleton<ChallengeHandler, Creator>.Instance.completedChallengesThisSprint.Clear();
	}

	/// <summary>
	/// Exact match in the authored library first, then an attempt to read the ID as a numbered
	/// procedural ID; null when neither matches.
	/// </summary>
	private BaseChallenge GetChallengePrefab(string challengeID)
	{
		for (int i = 0; i < challengeLibrary.Count; i++)
		{
			if (challengeLibrary[i].challengeID == challengeID)
			{
				return challengeLibrary[i];
			}
		}
		return GetProceduralChallenge(challengeID);
	}

	public BaseChallenge GetAndClearCompletedChallenge()
	{
		BaseChallenge result = completedChallenge;
		completedChallenge = null;
		return result;
	}

	/// <summary>
	/// Returns null for an already completed or unknown ID. An active challenge with the same ID is
	/// returned as is; one with another ID is destroyed first. The new instance is not stored as
	/// active here.
	/// </summary>
	public BaseChallenge StartOrGetChallenge(string challengeID)
	{
		if (MonoSingleton<SessionHandler>.Instance.SaveGame.completedChallenges.Contains(challengeID))
		{
			Debug.Log(string.Format("Challenge {0} is allready completed", challengeID));
			return null;
		}
		if (activeChallenge != null)
		{
			if (activeChallenge.challengeID == challengeID)
			{
				return activeChallenge;
			}
			UnityEngine.Object.Destroy(activeChallenge.gameObject);
		}
		BaseChallenge challengePrefab = GetChallengePrefab(challengeID);
		if (challengePrefab == null)
		{
			Debug.LogError(string.Format("There is no challenge with id {0} in the library.", challengeID));
			return null;
		}
		BaseChallenge result = UnityEngine.Object.Instantiate(challengePrefab);
		return result;
	}

	public static void RegisterChallenge(BaseChallenge challenge)
	{
		// Marks the instance active, announces it, and writes it into the save right away instead
		// of waiting for the next BeforeSave.
		MonoRSCSingleton<ChallengeHandler, Creator>.Instance.activeChallenge = challenge;
		MessageSystem.Send(new ChallengeStartedInfo(challenge));
		ConsolidateSavegame(default(BeforeSave));
	}

	public static void UnregisterChallenge(BaseChallenge challenge)
	{
		// The field is cleared only when the leaving instance is the active one, so an older
		// instance unregistering after a newer one registered leaves the newer one in place.
		if (MonoRSCSingleton<ChallengeHandler, Creator>.Instance.activeChallenge == challenge)
		{
			MonoRSCSingleton<ChallengeHandler, Creator>.Instance.activeChallenge = null;
		}
		ConsolidateSavegame(default(BeforeSave));
	}

	public void ChallengeCompleted(BaseChallenge challenge)
	{
		// The ID is added once, so completing the same challenge again adds no duplicate.
		if (!MonoSingleton<SessionHandler>.Instance.SaveGame.completedChallenges.Contains(challenge.challengeID))
		{
			MonoSingleton<SessionHandler>.Instance.SaveGame.completedChallenges.Add(challenge.challengeID);
		}
		completedChallenge = challenge;
		MonoRSCSingleton<ChallengeHandler, Creator>.Instance.activeChallenge = null;
		MonoRSCSingleton<ChallengeHandler, Creator>.Instance.completedChallengesThisSprint.Add(challenge);
		MessageSystem.Send(new ChallengeCompletedInfo(challenge));
	}

	private void OnPitStopMenuFullyOpened(OnPitStopMenuFullyOpened message)
	{
		for (int i = 0; i < completedChallengesThisSprint.Count; i++)
		{
			// Entries destroyed elsewhere compare equal to null under Unity's equality and are
			// skipped.
			if (completedChallengesThisSprint[i] != null)
			{
				UnityEngine.Object.Destroy(completedChallengesThisSprint[i].gameObject);
			}
		}
		completedChallengesThisSprint.Clear();
	}

	/// <summary>
	/// Runs as the BeforeSave handler and directly from register and unregister; the message is
	/// ignored. The save gets a snapshot from ToChallengeData, or null when nothing is active.
	/// </summary>
	private static void ConsolidateSavegame(BeforeSave message)
	{
		if (MonoRSCSingleton<ChallengeHandler, Creator>.Instance.activeChallenge != null)
		{
			MonoSingleton<SessionHandler>.Instance.SaveGame.activeChallenge = MonoRSCSingleton<ChallengeHandler, Creator>.Instance.activeChallenge.ToChallengeData();
		}
		else
		{
			MonoSingleton<SessionHandler>.Instance.SaveGame.activeChallenge = null;
		}
	}

	public void CreateChallengesFromSaveGame(SaveGame saveGame)
	{
		// Kiosk mode forces the save to name KioskModeChallenge as active and to list it as
		// completed; because the ID is then completed, the branch below starts nothing before
		// returning.
		if (Core.ConfigurationOverride.KioskMode)
		{
			if (saveGame.activeChallenge == null)
			{
				saveGame.activeChallenge = new ActiveChallengeData();
			}
			if (string.IsNullOrEmpty(saveGame.activeChallenge.challengeID))
			{
				saveGame.activeChallenge.challengeID = "KioskModeChallenge";
			}
			if (!saveGame.completedChallenges.Contains("KioskModeChallenge"))
			{
				saveGame.completedChallenges.Add("KioskModeChallenge");
			}
		}
		// Any saved challenge record ends the method, even one whose ID is empty or completed; a
		// new challenge is only picked when the save holds none.
		if (saveGame.activeChallenge != null)
		{
			string text = saveGame.activeChallenge.challengeID;
			int progress = saveGame.activeChallenge.progress;
			if (text != string.Empty && !saveGame.completedChallenges.Contains(text))
			{
				BaseChallenge baseChallenge = MonoRSCSingleton<ChallengeHandler, Creator>.Instance.StartOrGetChallenge(text);
				if (baseChallenge != null)
				{
					// Restores the saved progress onto the new instance, or onto the active one
					// returned unchanged.
					baseChallenge.SetProgress(progress);
				}
			}
			return;
		}
		// A procedural pick has already been added to the library under its new ID, so
		// StartOrGetChallenge finds it there by exact match.
		BaseChallenge nextChallenge = GetNextChallenge(string.Empty);
		StartOrGetChallenge(nextChallenge.challengeID);
	}

	/// <summary>
	/// Picks the eligible library entry with the lowest difficultyIndex, skipping entries whose
	/// index is -1, whose ID is completed, or that would complete as soon as they start. On a tie
	/// the earlier entry stays unless it has the subcategory to avoid and the later one does not:
	/// with A(1, "x") before B(1, "y") and preference "x", A is taken, then B replaces it. With
	/// nothing eligible, a procedural challenge is created.
	/// </summary>
	public BaseChallenge GetNextChallenge(string preferOtherThanSubCategory)
	{
		BaseChallenge baseChallenge = null;
		for (int i = 0; i < challengeLibrary.Count; i++)
		{
			BaseChallenge baseChallenge2 = challengeLibrary[i];
			if (baseChallenge2.difficultyIndex == -1f || MonoSingleton<SessionHandler>.Instance.SaveGame.completedChallenges.Contains(baseChallenge2.challengeID) || baseChallenge2.WillCompleteImmediately())
			{
				continue;
			}
			if (baseChallenge == null)
			{
				baseChallenge = baseChallenge2;
				continue;
			}
			if (baseChallenge2.difficultyIndex > baseChallenge.difficultyIndex)
			{
				continue;
			}
			if (baseChallenge2.difficultyIndex < baseChallenge.difficultyIndex)
			{
				baseChallenge = baseChallenge2;
			}
			else if (baseChallenge.subCategory == preferOtherThanSubCategory && baseChallenge2.subCategory != preferOtherThanSubCategory)
			{
				baseChallenge = baseChallenge2;
			}
		}
		if (baseChallenge == null)
		{
			baseChallenge = CreateNextProceduralChallenge();
		}
		return baseChallenge;
	}

	/// <summary>
	/// Rotates through the three save-game counters: the kind with the smallest count goes next,
	/// ties going to kill, then take damage, then multiplier. The count before the increment
	/// becomes the challenge number, so from (0,0,0) the order is kill 0, take damage 0, multiplier
	/// 0, kill 1.
	/// </summary>
	public BaseChallenge CreateNextProceduralChallenge()
	{
		SaveGame saveGame = MonoSingleton<SessionHandler>.Instance.SaveGame;
		if (saveGame.ProceduralKillWithoutDamageChallengeCount <= saveGame.ProceduralTakeDamageChallengeCount && saveGame.ProceduralKillWithoutDamageChallengeCount <= saveGame.ProceduralGainMultiplierChallengeCount)
		{
			int proceduralKillWithoutDamageChallengeCount = saveGame.ProceduralKillWithoutDamageChallengeCount;
			saveGame.ProceduralKillWithoutDamageChallengeCount++;
			return CreateProceduralKillWithoutDamage(proceduralKillWithoutDamageChallengeCount);
		}
		if (saveGame.ProceduralTakeDamageChallengeCount <= saveGame.ProceduralGainMultiplierChallengeCount)
		{
			int proceduralTakeDamageChallengeCount = saveGame.ProceduralTakeDamageChallengeCount;
			saveGame.ProceduralTakeDamageChallengeCount++;
			return CreateProceduralTakeDamage(proceduralTakeDamageChallengeCount);
		}
		int proceduralGainMultiplierChallengeCount = saveGame.ProceduralGainMultiplierChallengeCount;
		saveGame.ProceduralGainMultiplierChallengeCount++;
		return CreateProceduralReachMultiplier(proceduralGainMultiplierChallengeCount);
	}

	/// <summary>
	/// Reads IDs of the form Kind_Number: "ProceduralTakeDamage_4" gives the take-damage blueprint
	/// numbered 4. A number that fails to parse yields 0. An ID without an underscore, or with an
	/// unknown kind, yields null.
	/// </summary>
	public BaseChallenge GetProceduralChallenge(string challengeID)
	{
		string[] array = challengeID.Split('_');
		if (array.Length < 2)
		{
			return null;
		}
		string text = array[0];
		int.TryParse(array[1], out var result);
		if (text == "ProceduralKillEnemy")
		{
			return CreateProceduralKillWithoutDamage(result);
		}
		if (text == "ProceduralTakeDamage")
		{
			return CreateProceduralTakeDamage(result);
		}
		if (text == "ProceduralReachMultiplier")
		{
			return CreateProceduralReachMultiplier(result);
		}
		return null;
	}

	public BaseChallenge CreateProceduralKillWithoutDamage(int challengeNumber)
	{
		ProceduralKillEnemyBlueprint.challengeID = "ProceduralKillEnemy_" + challengeNumber.ToString(CultureInfo.InvariantCulture);
		// Required count grows by two per challenge: number 0 needs 15, number 3 needs 21.
		ProceduralKillEnemyBlueprint.maxProgress = 15 + challengeNumber * 2;
		if (!challengeLibrary.Contains(ProceduralKillEnemyBlueprint))
		{
			challengeLibrary.Add(ProceduralKillEnemyBlueprint);
		}
		return ProceduralKillEnemyBlueprint;
	}

	public BaseChallenge CreateProceduralTakeDamage(int challengeNumber)
	{
		ProceduralTakeDamageBlueprint.challengeID = "ProceduralTakeDamage_" + challengeNumber.ToString(CultureInfo.InvariantCulture);
		// Number 0 needs 8, number 4 needs 12.
		ProceduralTakeDamageBlueprint.maxProgress = 8 + challengeNumber;
		if (!challengeLibrary.Contains(ProceduralTakeDamageBlueprint))
		{
			challengeLibrary.Add(ProceduralTakeDamageBlueprint);
		}
		return ProceduralTakeDamageBlueprint;
	}

	public BaseChallenge CreateProceduralReachMultiplier(int challengeNumber)
	{
		ProceduralReachMultiplierBluePrint.challengeID = "ProceduralReachMultiplier_" + challengeNumber.ToString(CultureInfo.InvariantCulture);
		// Every number gets the same target of 12.
		ProceduralReachMultiplierBluePrint.maxProgress = 12;
		if (!challengeLibrary.Contains(ProceduralReachMultiplierBluePrint))
		{
			challengeLibrary.Add(ProceduralReachMultiplierBluePrint);
		}
		return ProceduralReachMultiplierBluePrint;
	}

	/// <summary>
	/// Writes the library count and entries, the three blueprints, then completedChallenge;
	/// Unity_Deserialize reads in exactly this order, so both must change together. A null library
	/// is written as count 0 and comes back as an empty list.
	/// </summary>
	public override void Unity_Serialize()
	{
		if (challengeLibrary != null)
		{
			SerializedStateWriter.Instance.WriteInt32(challengeLibrary.Count);
			for (int i = 0; i < challengeLibrary.Count; i++)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(challengeLibrary[i]);
			}
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		SerializedStateWriter.Instance.WriteUnityEngineObject(ProceduralKillEnemyBlueprint);
		SerializedStateWriter.Instance.WriteUnityEngineObject(ProceduralTakeDamageBlueprint);
		SerializedStateWriter.Instance.WriteUnityEngineObject(ProceduralReachMultiplierBluePrint);
		SerializedStateWriter.Instance.WriteUnityEngineObject(completedChallenge);
	}

	public override void Unity_Deserialize()
	{
		int num = SerializedStateReader.Instance.ReadInt32();
		challengeLibrary = new List<BaseChallenge>(num);
		for (int i = 0; i < num; i++)
		{
			challengeLibrary.Add(SerializedStateReader.Instance.ReadUnityEngineObject() as BaseChallenge);
		}
		ProceduralKillEnemyBlueprint = SerializedStateReader.Instance.ReadUnityEngineObject() as ChallengeSingleRunKillEnemy;
		ProceduralTakeDamageBlueprint = SerializedStateReader.Instance.ReadUnityEngineObject() as ChallengeSingleRunTakeDamage;
		ProceduralReachMultiplierBluePrint = SerializedStateReader.Instance.ReadUnityEngineObject() as BaseChallenge;
		completedChallenge = SerializedStateReader.Instance.ReadUnityEngineObject() as BaseChallenge;
	}

	/// <summary>
	/// Swaps each stored object reference for the instance the remapper maps it to; null fields are
	/// left alone.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
		if (challengeLibrary != null)
		{
			for (int i = 0; i < challengeLibrary.Count; i++)
			{
				challengeLibrary[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(challengeLibrary[i]) as BaseChallenge;
			}
		}
		if (ProceduralKillEnemyBlueprint != null)
		{
			ProceduralKillEnemyBlueprint = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(ProceduralKillEnemyBlueprint) as ChallengeSingleRunKillEnemy);
		}
		if (ProceduralTakeDamageBlueprint != null)
		{
			ProceduralTakeDamageBlueprint = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(ProceduralTakeDamageBlueprint) as ChallengeSingleRunTakeDamage);
		}
		if (ProceduralReachMultiplierBluePrint != null)
		{
			ProceduralReachMultiplierBluePrint = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(ProceduralReachMultiplierBluePrint) as BaseChallenge);
		}
		if (completedChallenge != null)
		{
			completedChallenge = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(completedChallenge) as BaseChallenge);
		}
	}
}
