/*
 * Shows a social leaderboard for the current game mode, using the partial panel unless XBox is
 * connected and the full panel otherwise, with data requested and delivered through MessageSystem.
 * Start picks the entry pool and registers handlers, so it must run before any leaderboard
 * arrives. OnEnable resets the UI and replays a cached leaderboard for the current mode, or only
 * re-scrolls when that mode is already shown. ReceivedLeaderboard caches the message, raises the
 * player's row to their local score, sorts and ranks the rows, fills grid entries, and springs the
 * scroll view to frame the player. ExitPitstop clears the loaded mode so the next enable rebuilds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lift.Infrastructure;
using Lift.Services;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using UnityEngine;

public class SimpleLeaderboardController : MonoBehaviour
{
	public UIScrollView DraggablePanelFull;
	public UIScrollView DraggablePanelPartial;
	public UIGrid ButtonGrid;
	public UIButton FacebookButton;
	public UIButton XBoxButton;
	public float EntryHeigth = 100;
	public float SpringStrength = 5;
	public float PartialModifier = 3.2f;
	public float FullModifier = 4f;
	public GameObject ConnectGroup;
	public GameObject LoadingDisplay;
	public GameObject LeaderboardFull;
	public GameObject LeaderboardPartial;
	public GameObject NotConnected;
	public UILabel fbMessageLabel;
	public UIGrid leaderboardFullGrid;
	public UIGrid leaderboardPartialGrid;
	public Vector3 DraggablePanelDefaultPosition;
	public bool expanded;

	public LeaderboardEntry LeaderboardEntryPrefab;
	/// <summary>
	/// Mode of the last rendered leaderboard; null means nothing is shown, which makes OnEnable
	/// rebuild instead of only re-scrolling.
	/// </summary>
	private GameMode? leaderboardLoaded;
	private bool connectedToFacebook;
	private bool connectedToXBox;

	public UIPanel parentPanel;

	private void Start()
	{
		// Entries are popped from this pool in ReceivedLeaderboard, so it has to be set before any
		// leaderboard message is handled.
		if (expanded)
		{
			pool = StaticPooler.GetPool("SimpleLeaderboardEntry BIG");
		}
		else
		{
			pool = StaticPooler.GetPool("SimpleLeaderboardEntry");
		}

		MessageSystem.Register<EnterPitStop>(EnterPitstop, gameObject);
		MessageSystem.Register<ExitPitStop>(ExitPitstop, gameObject);
		MessageSystem.Register<ReceivedLeaderboard>(ReceivedLeaderboard, gameObject);
		MessageSystem.Register<ConnectionSucceeded>(ConnectionSucceeded, gameObject);

		EventDelegate.Add(FacebookButton.onClick, ConnectToFacebook);
		EventDelegate.Add(XBoxButton.onClick, ConnectToXBox);
	}

	private bool UsePartialLeaderboard
	{
		// Facebook alone still uses the partial panel; only an XBox connection switches to the
		// full one.
		get { return !connectedToXBox; }
	}

	private UIScrollView UsedScrollView
	{
		get { return UsePartialLeaderboard ? DraggablePanelPartial : DraggablePanelFull; }
	}

	private UIGrid UsedGrid
	{
		get { return UsePartialLeaderboard ? leaderboardPartialGrid : leaderboardFullGrid; }
	}

	public GameObject Leaderboard
	{
		get { return UsePartialLeaderboard ? LeaderboardPartial : LeaderboardFull; }
	}

	private void OnEnable()
	{
		// Rebuild when nothing is loaded or the session mode has changed since the last render.
		if (!leaderboardLoaded.HasValue || leaderboardLoaded != MonoSingleton<SessionHandler>.Instance.GameMode)
		{
			if (MonoSingleton<IdentityHandler>.Instance.IsConnectedTo(SocialAccount.XBoxLive))
			{
				// Only ever set to true here and in ConnectionSucceeded; nothing clears it.
				connectedToXBox = true;
			}

			LeaderboardFull.SetActive(false);
			LeaderboardPartial.SetActive(false);
			XBoxButton.gameObject.SetActive(true);
			LoadingDisplay.gameObject.SetActive(false);
			NotConnected.SetActive(false);
			if (connectedToXBox)
			{
				LoadingDisplay.gameObject.SetActive(true);
				ConnectGroup.SetActive(false);
				fbMessageLabel.gameObject.SetActive(false);
			}
			else
			{
				ConnectGroup.SetActive(true);
				fbMessageLabel.gameObject.SetActive(true);
			}

			// Replays a leaderboard that arrived while the object was inactive, but only if it is
			// for the current mode.
			if (hasCachedLeaderboard && cachedLeaderboard.Leaderboard == MonoSingleton<SessionHandler>.Instance.GameMode)
			{
				ReceivedLeaderboard(cachedLeaderboard);
			}
		}
		else
		{
			SpringPanel.Begin(UsedScrollView.gameObject,
				GetCurrentFramingPosition(),
				SpringStrength);
		}
	}

	private void EnterPitstop(EnterPitStop message)
	{
		// Fresh data is requested at each pit stop only once some account has connected.
		if(connectedToFacebook || connectedToXBox)
			MessageSystem.Send(new LoadLeaderboard(MonoSingleton<SessionHandler>.Instance.GameMode));
	}

	private void ExitPitstop(ExitPitStop message)
	{
		leaderboardLoaded = null;
	}

	private void ConnectToFacebook()
	{
		MessageSystem.Send(new Connect(SocialAccount.Facebook));
	}

	private void ConnectToXBox()
	{
		MessageSystem.Send(new Connect(SocialAccount.XBoxLive));
	}

	private void ConnectionSucceeded(ConnectionSucceeded signal)
	{
		if (signal.Me.Network == SocialAccount.Facebook)
		{
			connectedToFacebook = true;
		}
		else
		{
			connectedToXBox = true;
		}

		// One-shot: SaveGameLoaded unregisters itself on its first call.
		MessageSystem.Register<SavegameLoadDone>(SaveGameLoaded);
		// Called directly to redraw the UI in its connected state even while the object is already
		// enabled.
		OnEnable();
	}

	private void SaveGameLoaded(SavegameLoadDone message)
	{
		MessageSystem.UnRegister<SavegameLoadDone>(SaveGameLoaded);
		// Coroutines cannot run on an inactive object, so the delayed request is dropped in that
		// case.
		if (gameObject.activeInHierarchy)
			StartCoroutine(DelayLoadLeaderboard());
	}

	private IEnumerator DelayLoadLeaderboard()
	{
		yield return new WaitForSeconds(.25f);
		MessageSystem.Send(new LoadLeaderboard(MonoSingleton<SessionHandler>.Instance.GameMode));
	}

	private bool hasCachedLeaderboard;
	private ReceivedLeaderboard cachedLeaderboard;
	private int myIndex;
	private readonly List<LeaderboardEntry> leaderboardEntries = new List<LeaderboardEntry>();
	private StaticPooler pool;

	private void ReceivedLeaderboard(ReceivedLeaderboard message)
	{
		// Cached before the active check so OnEnable can replay it later.
		cachedLeaderboard = message;
		hasCachedLeaderboard = true;
		if (!gameObject.activeInHierarchy) return;
		if (message.Rows.Any() == false)
		{
			NotConnected.SetActive(true);
			LoadingDisplay.SetActive(false);
			return;
		}

		NotConnected.SetActive(false);
		FacebookButton.gameObject.SetActive(false);
		XBoxButton.gameObject.SetActive(!connectedToXBox);
		ConnectGroup.SetActive(!connectedToXBox);
		LoadingDisplay.SetActive(false);
		ButtonGrid.repositionNow = true;

		Leaderboard.SetActive(true);
		for (int i = 0; i < leaderboardEntries.Count; i++)
		{
			leaderboardEntries[i].gameObject.SetActive(false);
		}
		var rows = message.Rows;
		if (rows == null)
		{
			Debug.Log("Got no leaderboard.");
			return;
		}
		List<LeaderboardRow> leaderboard = rows.ToList();
		// Single mode uses the saved highscore; any other mode uses RippedEyes from the current
		// session.
		int score = cachedLeaderboard.Leaderboard == GameMode.Single ? MonoSingleton<SessionHandler>.Instance.SaveGame.Highscore : SessionHandler.GameSession.RippedEyes;
		foreach (var leaderboardRow in leaderboard)
		{
			if (MonoSingleton<IdentityHandler>.Instance.IsThisMe(leaderboardRow.Person))
			{
				// Only raises the player's row, so a better local score shows at once; a higher
				// server score is kept.
				if (leaderboardRow.Score < score) leaderboardRow.Score = score;
			}
		}

		leaderboard.Sort(Compare);
		for (int i = 0; i < leaderboard.Count; i++)
		{
			// Positions are 1-based and follow sort order, so tied scores still get distinct
			// consecutive ranks.
			leaderboard[i].Position = i + 1;
		}
		// Existing children, inactive ones included, are reused in order; only rows beyond them
		// pop new entries.
		var currentEntries = UsedGrid.GetComponentsInChildren<LeaderboardEntry>(true);

		var j = 0;
		foreach (var entry in leaderboard)
		{
			LeaderboardEntry newEntry;
			if (j < currentEntries.Length)
			{
				newEntry = currentEntries[j];
			}
			else
			{
				newEntry = pool.Pop(UsedGrid.transform).GetComponent<LeaderboardEntry>();
				newEntry.transform.localPosition = LeaderboardEntryPrefab.transform.localPosition;
				newEntry.transform.localScale = LeaderboardEntryPrefab.transform.localScale;
				newEntry.transform.localRotation = LeaderboardEntryPrefab.transform.localRotation;
				// Only popped entries go into leaderboardEntries, which is hidden at each rebuild
				// and sizes the scroll limit.
				leaderboardEntries.Add(newEntry);
			}
			var me = MonoSingleton<IdentityHandler>.Instance.IsThisMe(entry.Person);
			// If the player is absent, myIndex keeps its previous value.
			if (me) myIndex = j;
			newEntry.SetEntry(entry, me);
			newEntry.gameObject.SetActive(true);
			j++;
		}

		leaderboardLoaded = message.Leaderboard;
		UsedGrid.Reposition();
		parentPanel.Refresh();
		StartCoroutine(ScrollToMe());
	}

	public int Compare(LeaderboardRow x, LeaderboardRow y)
	{
		if (x != null && y != null)
		{
			// Negating gives descending order: scores 50 and 80 make CompareTo negative, negated
			// positive, so 80 sorts first.
			return -x.Score.CompareTo(y.Score);
		}
		if (x == null)
		{
			// A null x sorts after y, so null rows end up last.
			return 1;
		}
		return -1;
	}

	private Vector3 GetCurrentFramingPosition()
	{
		var visibleItems = UsePartialLeaderboard ? PartialModifier : FullModifier;
		// With default y 0, EntryHeigth 100 and myIndex 6, dy is 600; with 5 entries and partial
		// modifier 3.2 the clamp limit is 0 + 1.8 * 100 = 180, so dy becomes 180. Fractions of the
		// default y and entry height are truncated.
		int dy = (int)DraggablePanelDefaultPosition.y + myIndex * (int)EntryHeigth;
		dy = Mathf.Clamp(dy, (int) DraggablePanelDefaultPosition.y,
			(int) (DraggablePanelDefaultPosition.y  + Math.Max(leaderboardEntries.Count - visibleItems, 0) * EntryHeigth));
		Vector3 centerOnNumbers = new Vector3(DraggablePanelDefaultPosition.x, dy, 0);
		return centerOnNumbers;
	}

	private IEnumerator ScrollToMe()
	{
		// Waits briefly after the rebuild before springing to the framed position.
		yield return new WaitForSeconds(.1f);
		SpringPanel.Begin(UsedScrollView.gameObject,
			GetCurrentFramingPosition(),
			SpringStrength);
	}
}
