using System;
using System.Text;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using JsonFx.Json;
using Lift;
using Lift.Infrastructure;
using UnityEngine;
using SavegameLoadDone = ElvaRen.Messages.Tentacles2Touch.SessionMessages.SavegameLoadDone;
using CloudLoadDone = ElvaRen.Messages.Tentacles2Touch.SessionMessages.CloudLoadDone;
using CloudSaveBegin = ElvaRen.Messages.Tentacles2Touch.SocialMessages.CloudSaveBegin;
using CloudSaveResult = ElvaRen.Messages.Tentacles2Touch.SocialMessages.CloudSaveResult;
using FetchCloudsave = ElvaRen.Messages.Tentacles2Touch.SocialMessages.FetchCloudsave;
using FetchCloudSaveDone = ElvaRen.Messages.Tentacles2Touch.SocialMessages.FetchCloudSaveDone;
using SaveGameMerged = ElvaRen.Messages.Tentacles2Touch.Analytics.SaveGameMerged;

/// <summary>
/// Loads and saves the SaveGame of the SessionHandler. Locally it is kept, with the vault's
/// offline transactions, as JSON in an encrypted file; in the cloud as Base64 JSON in the
/// player's game state slot. Loading the cloud save takes it over the local one and replays the
/// offline transactions on the cloud's vault; until a cloud load succeeded the local save must
/// still be merged (MustDoCloudMerge) and is not sent to the cloud.
/// </summary>
public class SaveGameHelper
{
	private const string LocalFileName = "SaveGame";
	private const uint LocalVersion = 1;
	private const string CloudSlotKey = "SaveGame";
	private const string CloudVersion = "1";

	/// <summary>
	/// Set once the first cloud load has ended, successfully or not.
	/// </summary>
	public static bool InitialCloudLoadDone;

	/// <summary>
	/// Set while the cloud save has not been loaded and merged with the local one.
	/// </summary>
	public static bool MustDoCloudMerge = true;

	/// <summary>
	/// The vault's offline transactions, as Vault.ConsolidateSaveData last wrote them.
	/// </summary>
	public static string TransactionData;

	/// <summary>
	/// What is written to the local file.
	/// </summary>
	private class LocalData
	{
		public SaveGame Game;
		public string Transactions;
	}

	private readonly SessionHandler _sessionHandler;

	public SaveGame Game { get; private set; }

	public SaveGameHelper(SessionHandler sessionHandler)
	{
		_sessionHandler = sessionHandler;
		MessageSystem.Register<FetchCloudsave>(OnFetchCloudsave, sessionHandler);
	}

	public void LoadLocal()
	{
		LocalData local = ReadLocal();
		Game = (local != null && local.Game != null) ? local.Game : new SaveGame();
		TransactionData = local != null ? local.Transactions : null;
		IdentityHandler.Vault.LoadTransactions(TransactionData);
	}

	/// <summary>
	/// Loads the cloud save. forceTakeCloudSave takes it as it is, dropping the local progress
	/// and offline transactions; otherwise the best scores and tiers of the local save are kept
	/// and the offline transactions are replayed. resetAfterLoad restarts the level in the loaded
	/// tier.
	/// </summary>
	public void LoadCloud(bool resetAfterLoad, bool forceTakeCloudSave)
	{
		string localHash = LoadSaveCloud.CalculateSHA256Hash(ToCloudData(Game));
		_sessionHandler.StartCoroutine(LoadSaveCloud.Load(CloudSlotKey, localHash, delegate(LoadSaveCloud.LoadResponseData data)
		{
			OnCloudLoaded(data, resetAfterLoad, forceTakeCloudSave);
		}));
	}

	/// <summary>
	/// The cloud could not be reached: the local save is used and has to be merged with the cloud
	/// once the player is online again (a FetchCloudsave).
	/// </summary>
	public void TryCloudReloginLater()
	{
		MustDoCloudMerge = true;
	}

	/// <summary>
	/// Drops the local save, its file and the vault: the state of a new player.
	/// </summary>
	public void Reset()
	{
		Game = new SaveGame();
		TransactionData = null;
		new SaveLoadEncrypted(false).Delete(LocalFileName);
		IdentityHandler.Vault.Reset();
	}

	public void Save(bool offlineSaveOnly)
	{
		WriteLocal();
		if (offlineSaveOnly || MustDoCloudMerge || Login.Status != LoginStatus.LoginSuccess)
		{
			return;
		}
		MessageSystem.Send(new CloudSaveBegin());
		_sessionHandler.StartCoroutine(LoadSaveCloud.Save(CloudSlotKey, ToCloudData(Game), CloudVersion, OnCloudSaved));
	}

	private void OnCloudSaved(LoadSaveCloud.SaveResponseData data)
	{
		if (data.Success)
		{
			// The cloud now holds the vault, so its offline changes are no longer needed.
			IdentityHandler.Vault.WipeOfflineTransactions();
			IdentityHandler.Vault.ConsolidateSaveData();
			WriteLocal();
		}
		MessageSystem.Send(new CloudSaveResult(data.Success));
	}

	private void OnFetchCloudsave(FetchCloudsave message)
	{
		LoadCloud(false, false);
	}

	private void OnCloudLoaded(LoadSaveCloud.LoadResponseData data, bool resetAfterLoad, bool forceTakeCloudSave)
	{
		bool wasFetch = InitialCloudLoadDone;
		InitialCloudLoadDone = true;
		if (!data.Success)
		{
			MustDoCloudMerge = true;
			MessageSystem.Send(new SavegameLoadDone(false));
			MessageSystem.Send(new CloudLoadDone(false));
			if (wasFetch)
			{
				MessageSystem.Send(new FetchCloudSaveDone(false));
			}
			return;
		}

		MustDoCloudMerge = false;
		SaveGame cloudGame = (data.DataMatchedHash || string.IsNullOrEmpty(data.Data)) ? null : FromCloudData(data.Data);
		if (cloudGame != null)
		{
			if (!forceTakeCloudSave)
			{
				cloudGame.Highscore = Math.Max(cloudGame.Highscore, Game.Highscore);
				cloudGame.EndlessHighscore = Math.Max(cloudGame.EndlessHighscore, Game.EndlessHighscore);
				cloudGame.HighestTierReached = Math.Max(cloudGame.HighestTierReached, Game.HighestTierReached);
			}
			Game = cloudGame;
			IdentityHandler.Vault.ReplaceData(VaultInventory.Create(cloudGame.VaultData));
			if (forceTakeCloudSave)
			{
				IdentityHandler.Vault.WipeOfflineTransactions();
			}
			else
			{
				IdentityHandler.Vault.ApplyOfflineTransactions();
			}
			MessageSystem.Send(new SaveGameMerged());
		}

		MessageSystem.Send(new SavegameLoadDone(cloudGame != null));
		MessageSystem.Send(new CloudLoadDone(cloudGame != null || data.DataMatchedHash));
		if (wasFetch)
		{
			MessageSystem.Send(new FetchCloudSaveDone(cloudGame != null));
		}

		// The merged state goes back to the cloud, so both hold the same save.
		_sessionHandler.Save(false);

		if (resetAfterLoad)
		{
			Core.RestartLevel(SprintTier.CurrentTier);
		}
	}

	private LocalData ReadLocal()
	{
		byte[] bytes;
		uint version;
		SaveLoadResult result = new SaveLoadEncrypted(false).Read(LocalFileName, out bytes, out version);
		if (result != SaveLoadResult.Ok || version != LocalVersion || bytes == null)
		{
			return null;
		}
		try
		{
			return JsonReader.Deserialize<LocalData>(Encoding.UTF8.GetString(bytes, 0, bytes.Length));
		}
		catch (Exception e)
		{
			Debug.LogError("Local save game could not be read: " + e.Message);
			return null;
		}
	}

	private void WriteLocal()
	{
		byte[] bytes = Encoding.UTF8.GetBytes(JsonWriter.Serialize(new LocalData { Game = Game, Transactions = TransactionData }));
		SaveLoadEncrypted saveLoad = new SaveLoadEncrypted(false);
		saveLoad.Delete(LocalFileName);
		SaveLoadResult result = saveLoad.Create(LocalFileName, bytes.Length);
		if (result == SaveLoadResult.Ok)
		{
			result = saveLoad.Write(LocalFileName, LocalVersion, bytes);
		}
		if (result != SaveLoadResult.Ok)
		{
			Debug.LogError("Local save game could not be written: " + result);
		}
	}

	/// <summary>
	/// The cloud request embeds the data in a JSON string, so the save goes as Base64.
	/// </summary>
	private static string ToCloudData(SaveGame game)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonWriter.Serialize(game)));
	}

	private static SaveGame FromCloudData(string data)
	{
		try
		{
			byte[] bytes = Convert.FromBase64String(data);
			return JsonReader.Deserialize<SaveGame>(Encoding.UTF8.GetString(bytes, 0, bytes.Length));
		}
		catch (Exception e)
		{
			Debug.LogError("Cloud save game could not be read: " + e.Message);
			return null;
		}
	}
}
