/*
 * Shows the player's standing on a brain-tier leaderboard for the current game mode (campaign or
 * endless), animating any score change since the board was last closed. When the panel is enabled
 * it reads the last-seen score from the save game and, if signed in to Xbox Live, asks for
 * leaderboard rows; otherwise it builds a one-row board containing only the local player.
 * ReceivedLeaderboard sorts the rows and inserts a row holding the player's old score. It then has
 * each BrainTier pick the player's old and new entries and starts a state machine. The state
 * machine scrolls to the old entry, swaps it for a doodle, scrolls to the new entry and reveals
 * it. OnDisable stores the current score as the new last-seen score.
 */
namespace ElvaRen.Tentacles2Touch
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using Lift.Infrastructure;
	using System.Linq;
	using ElvaRen.Framework;
	using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
	using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
	using ElvaRen.Messages.DataSyncMessages;

	public class BrainLeaderboardController : FSMMonoBehaviour
	{
		public UIButton FacebookAll;
		public UIButton XBoxAll;
		public UIButton FacebookAlone;
		public UIButton XBoxAlone;
		public GameObject ConnectAll;
		public GameObject ConnectFB;
		public GameObject ConnectXBox;
		public GameObject CouldntConnect;
		public GameObject LoadingDisplay;
		public UIScrollView scrollViewCampaign;
		public UIScrollView scrollViewEndless;
		public UIFastTable leaderboardTableCampaign;
		public UIFastTable leaderboardTableEndless;
		public GameObject LeaderBrainScroller;
		public int visibleEntries = 7;
		public int initialFramingSpeed = 5;
		public float framingSpeed = 3f;
		public float waitTime = 1f;
		public float delayBeforeSequence = 1f;
		public int doodleOffset = 100;
		/// <summary>
		/// Campaign tiers are indexed by each tier's TierIndex, not child order; endless mode
		/// always has exactly one tier.
		/// </summary>
		private BrainTier[] brainTiersCampaign;
		private BrainTier[] brainTiersEndless;
		public Transform brainTiersRootCampaign;
		public Transform brainTiersRootEndless;
		/// <summary>
		/// Every mode-dependent property re-reads the session's GameMode on each access, so a mode
		/// change between calls switches which tier set, scroll view and table are used.
		/// </summary>
		private BrainTier[] BrainTiers
		{
			get 
			{
				return ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign ? brainTiersCampaign : brainTiersEndless;
			}
		}
		public AnimatedPanel PlayerImageDoodle;
		
		private FSMState waiting;
		private FSMState startSequence;
		private FSMState moveToOldPosition;
		private FSMState removePlayer;
		private FSMState moveToPosition;
		private FSMState addPlayer;
		private FSMState done;

		private UIScrollView DraggablePanel
		{
			get
			{
				return ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign ? scrollViewCampaign : scrollViewEndless;
			}
		}

		private UIFastTable LeaderboardTable
		{
			get
			{
				return ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign ? leaderboardTableCampaign : leaderboardTableEndless;
			}
		}

		private BrainLeaderboardEntry myNewEntry;
		private BrainLeaderboardEntry myOldEntry;
		
		private bool connectedToXBox;

		private int targetY;
		private float duration;
		private bool isActive;
		/// <summary>
		/// Score the player had when this board was last closed; a difference from the current
		/// score triggers the move animation.
		/// </summary>
		private int oldHighscore;

		/// <summary>
		/// Rows as displayed, including the extra row with the player's old score when it differs
		/// from the current one.
		/// </summary>
		private readonly List<LeaderboardRow> leaderboard = new List<LeaderboardRow>();

		public Color YourColor;
		public Color FriendColor;

		public FabricAudioEventTrigger fabricOnDoodleAppear;
		public FabricAudioEventTrigger fabricOnDoodleDisappear;
		public FabricAudioEventTrigger fabricBrainLeaderboardClosed;
		
		private void Start()
		{
			MessageSystem.Register<ReceivedLeaderboard>(ReceivedLeaderboard, gameObject);
			MessageSystem.Register<ConnectionSucceeded>(ConnectionSucceeded, gameObject);
			MessageSystem.Register<SyncAllDone>(OnSyncAllDone, gameObject);
			EventDelegate.Add(FacebookAll.onClick, ConnectToFacebook);
			EventDelegate.Add(XBoxAll.onClick, ConnectToXBox);
			EventDelegate.Add(FacebookAlone.onClick, ConnectToFacebook);
			EventDelegate.Add(XBoxAlone.onClick, ConnectToXBox);

			// The states run in this order: startSequence, optionally moveToOldPosition and
			// removePlayer, then moveToPosition, optionally addPlayer, then done; waiting has no
			// callbacks and just idles.
			waiting = this.AddStateToList("waiting");
			startSequence = this.AddStateToList("startSequence", StartSequenceUpdate, StartSequenceEnter);
			moveToOldPosition = this.AddStateToList("moveToOldPosition", MoveToOldPositionUpdate, MoveToOldPositionEnter);
			removePlayer = this.AddStateToList("removePlayer", RemovePlayerUpdate, RemovePlayerEnter);
			moveToPosition = this.AddStateToList("moveToPosition", MoveToPositionUpdate, MoveToPositionEnter);
			addPlayer = this.AddStateToList("addPlayer", AddPlayerUpdate, AddPlayerEnter);
			done = this.AddStateToList("done", null, DoneEnter);
			useRealDeltaTime = true;

			// A TierIndex outside 0..childCount-1 throws here, and a duplicate leaves another slot
			// null.
			brainTiersCampaign = new BrainTier[brainTiersRootCampaign.childCount];
			brainTiersEndless = new BrainTier[1];
			// Only the endless tier's Initialize is deferred to OnSyncAllDone, while campaign
			// tiers are initialized immediately below.
			brainTiersEndless[0] = brainTiersRootEndless.GetChild(0).GetComponent<BrainTier>();
			for (int i = 0; i < brainTiersRootCampaign.childCount; i++)
			{
				BrainTier tier = brainTiersRootCampaign.GetChild(i).GetComponent<BrainTier>();
				brainTiersCampaign[tier.TierIndex] = tier;
				tier.Initialize();
			}

			this.ChangeState(waiting);
		}

		private void OnSyncAllDone(SyncAllDone obj)
		{
			for (int i = 0; i < brainTiersEndless.Length; i++)
			{
				brainTiersEndless[i].Initialize();
			}
		}

		private void StartSequenceEnter()
		{
			duration = delayBeforeSequence;
		}

		private void StartSequenceUpdate(float deltaTime)
		{
			duration -= deltaTime;

			// After delayBeforeSequence seconds, the old-entry step is skipped when the player had
			// no previous entry on the board.
			if (duration <= 0f)
			{
				if (myOldEntry != null)
				{
					this.ChangeState(moveToOldPosition);
				}
				else
				{
					this.ChangeState(moveToPosition);
				}
			}
		}

		private void MoveToOldPositionEnter()
		{
			// The brain scroller is hidden for the whole animation and shown again in DoneEnter.
			LeaderBrainScroller.SetActive(false);
			int position = FindPosition(myOldEntry);
			// The panel is moved up by the entry's offset so the entry sits in view; x is fixed at
			// 245.
			Vector3 pos = new Vector3(245f, (float)(-position), 0f);
			this.targetY = -position;
			SpringPanel.Begin(DraggablePanel.gameObject, pos, initialFramingSpeed);
		}

		private void MoveToOldPositionUpdate(float deltaTime)
		{
			// Arrival is accepted within 1 unit here and within 5 units for the second move.
			if (DraggablePanel.transform.localPosition.y.EqualsWithEpsilon((float)this.targetY, 1f))
			{
				this.ChangeState(removePlayer);
			}
		}

		private void RemovePlayerEnter()
		{
			// The old entry fades out while the doodle image opens, and the next move waits until
			// the doodle reports fully open.
			myOldEntry.AnimatedPanel.Close();
			PlayerImageDoodle.Open();
			fabricOnDoodleAppear.PostEvent();
		}

		private void RemovePlayerUpdate(float deltaTime)
		{
			if (PlayerImageDoodle.IsOpen)
			{
				this.ChangeState(moveToPosition);
			}
		}

		private void MoveToPositionEnter()
		{
			int position = FindPosition(myNewEntry);
			Vector3 pos = new Vector3(245f, (float)(-position), 0f);
			this.targetY = -position;
			SpringPanel.Begin(DraggablePanel.gameObject, pos, framingSpeed);
		}

		private void MoveToPositionUpdate(float deltaTime)
		{
			if (DraggablePanel.transform.localPosition.y.EqualsWithEpsilon((float)targetY, 5f))
			{
				if (myOldEntry != null)
				{
					this.ChangeState(addPlayer);
				}
				else
				{
					this.ChangeState(done);
				}
			}
		}

		private void AddPlayerEnter()
		{
			// Reverse of RemovePlayerEnter: the new entry appears while the doodle closes, and
			// done is reached once it is fully closed.
			myNewEntry.AnimatedPanel.Open();
			PlayerImageDoodle.Close();
			fabricOnDoodleDisappear.PostEvent();
		}

		private void AddPlayerUpdate(float deltaTime)
		{
			if (PlayerImageDoodle.IsClosed)
			{
				this.ChangeState(done);
			}
		}

		private void DoneEnter()
		{
			LeaderBrainScroller.SetActive(true);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// InitializePanel clears isActive first, so the leaderboard requested next can be
			// processed again.
			InitializePanel();
			if (connectedToXBox)
			{
				MessageSystem.Send<LoadLeaderboard>(new LoadLeaderboard(ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode));
			}
			if (ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign)
			{
				LeaderBrainScroller.GetComponent<UIDragScrollView>().scrollView = scrollViewCampaign;
			}
			else
			{
				LeaderBrainScroller.GetComponent<UIDragScrollView>().scrollView = scrollViewEndless;
			}
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			// Saving the current score here makes the next opening compare against it, so an
			// unchanged score plays no animation.
			fabricBrainLeaderboardClosed.PostEvent(Lemmy.Instance.gameObject);
			if (ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign)
			{
				ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.SaveGame.LastCampaignLeaderboardScore = this.Highscore;
			}
			else
			{
				ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.SaveGame.LastEndlessLeaderboardScore = this.Highscore;
			}
		}

		private void InitializePanel()
		{
			this.DraggablePanel.ResetPosition();
			// Reset repeats the scroll-view reset and also clears isActive, which lets
			// ReceivedLeaderboard accept a new board.
			Reset();
			if (ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign)
			{
				oldHighscore = ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.SaveGame.LastCampaignLeaderboardScore;
			}
			else 
			{
				oldHighscore = ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.SaveGame.LastEndlessLeaderboardScore;
			}

			PlayerImageDoodle.CloseImmidiate();
			
			connectedToXBox = MonoSingleton<IdentityHandler>.Instance.IsConnectedTo(SocialAccount.XBoxLive);
			isActive = false;
			
			DraggablePanel.gameObject.SetActive(false);
			
			CouldntConnect.SetActive(false);
			LoadingDisplay.SetActive(connectedToXBox);
			
			if (connectedToXBox)
			{
				ConnectAll.SetActive(false);
				ConnectXBox.SetActive(false);
			}
			else
			{
				ConnectFB.SetActive(false);
				ConnectXBox.SetActive(false);
				ConnectAll.SetActive(true);
			}
			
			if (!connectedToXBox)
			{
				// With no Xbox connection an empty row list is processed at once, which produces a
				// board holding only the local player.
				ReceivedLeaderboard(new ReceivedLeaderboard(new LeaderboardRow[0], GameMode.Campaign));
			}
		}

		public int Highscore
		{
			get 
			{
				return ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Campaign ? ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.SaveGame.Highscore : ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.SaveGame.EndlessHighscore;
			}
		}

		private void ConnectionSucceeded(ConnectionSucceeded signal)
		{
			if (!gameObject.activeInHierarchy)
			{
				return;
			}
			// One-shot handler: SaveGameLoaded unregisters itself, then requests the leaderboard
			// after a 0.25 second real-time wait.
			MessageSystem.Register<SavegameLoadDone>(SaveGameLoaded);
			InitializePanel();
		}

		private void SaveGameLoaded(SavegameLoadDone message)
		{
			MessageSystem.UnRegister<SavegameLoadDone>(SaveGameLoaded);
			StartCoroutine(DelayLoadLeaderboard());
		}

		private IEnumerator DelayLoadLeaderboard()
		{
			yield return new WaitForSeconds(0.25f);
			MessageSystem.Send<LoadLeaderboard>(new LoadLeaderboard(ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.GameMode));
		}

		private void ConnectToFacebook()
		{
			MessageSystem.Send<Connect>(new Connect(SocialAccount.Facebook));
		}

		private void ConnectToXBox()
		{
			MessageSystem.Send<Connect>(new Connect(SocialAccount.XBoxLive));
		}

		private void ReceivedLeaderboard(ReceivedLeaderboard message)
		{
			if (!gameObject.activeInHierarchy)
			{
				return;
			}

			// isActive makes each panel opening accept only the first board received until
			// InitializePanel or Reset runs again.
			if (isActive || BrainTiers == null)
			{
				return;
			}
			
			List<LeaderboardRow> leaderboardRows = message.Rows.ToList();
			// An empty result from Xbox Live also shows the could-not-connect message, but the
			// player still gets a single row at position 1 with the current score.
			if (leaderboardRows.Count == 0)
			{
				if (connectedToXBox)
				{
					CouldntConnect.SetActive(true);
				}
				LeaderboardRow me = new LeaderboardRow();
				me.Person = MonoSingleton<IdentityHandler>.Instance.Me;
				me.Position = 1;
				me.Score = Highscore;
				leaderboardRows.Add(me);
			}
			// Positions from the source are discarded and renumbered 1..n after sorting by
			// descending score.
			leaderboardRows.Sort(Compare);
			for (int i = 0; i < leaderboardRows.Count; i++)
			{
				leaderboardRows[i].Position = i + 1;
			}
			
			isActive = true;
			LeaderboardRow player = null;
			leaderboard.Clear();
			bool placed = false;
			bool gotNewHighscore = false;
			foreach (var row in leaderboardRows)
			{
				if (!placed)
				{
					if (player == null)
					{
						if (ElvaRen.Framework.MonoSingleton<IdentityHandler>.Instance.IsThisMe(row.Person))
						{
							player = row;
							// Rows before and including the player's row are copied unchanged;
							// only later rows are checked for where the old score belongs.
							gotNewHighscore = OldHighscore != player.Score;
						}
						leaderboard.Add(row);
						
					}
					else
					{
						// The old-score row goes before the first lower-scoring row. Example:
						// scores 500 (player), 400, 300 with old score 350 give 500, 400, 350
						// (position 3), 300.
						if (gotNewHighscore && row.Score < OldHighscore)
						{
							LeaderboardRow newHighScore = new LeaderboardRow();
							newHighScore.Person = player.Person;
							newHighScore.Position = row.Position;
							newHighScore.Score = OldHighscore;
							leaderboard.Add(newHighScore);
							leaderboard.Add(row);
							
							placed = true;
							
						}
						else
						{
							leaderboard.Add(row);
						}
					}

				}
				else
				{
					leaderboard.Add(row);
				}
			}

			// If no lower row followed the player, the old-score row is appended at the end.
			if (!placed && gotNewHighscore)
			{
				LeaderboardRow newHighScore = new LeaderboardRow();
				newHighScore.Person = player.Person;
				newHighScore.Position = leaderboard.Count;
				newHighScore.Score = OldHighscore;
				leaderboard.Add(newHighScore);
			}

			myOldEntry = null;
			myNewEntry = null;

			LoadingDisplay.SetActive(false);
			DraggablePanel.gameObject.SetActive(true);

			for (int i = 0; i < this.BrainTiers.Length; i++)
			{
				BrainTier tier = this.BrainTiers[i];
				// Each tier may fill myNewEntry and myOldEntry through the ref parameters; tiers
				// that do not contain the player leave them as they are.
				tier.SetFromPlayer(player, leaderboard, OldHighscore, ref myNewEntry, ref myOldEntry);
			}

			LeaderboardTable.Reposition();

			if (myOldEntry != null)
			{
				myOldEntry.gameObject.SetActive(true);
			}

			// When both entries exist, only the old one starts visible so the animation can reveal
			// the new one; otherwise the doodle is kept closed.
			if (myNewEntry != null && myOldEntry != null)
			{
				myNewEntry.gameObject.SetActive(false);
			}
			else
			{
				PlayerImageDoodle.CloseImmidiate();
			}

			// The sequence runs even without an old entry, in which case it only scrolls to the
			// new entry.
			if (player != null && myNewEntry != null)
			{
				this.ChangeState(startSequence);
			}
			this.DraggablePanel.GetComponent<UIPanel>().Refresh();
		}

		private int FindPosition(BrainLeaderboardEntry entry)
		{
			// Adds the entry's local y to its parent's and grandparent's, truncates toward zero,
			// then adds doodleOffset. Example: -300, -50 and 0 with offset 100 give -250, so the
			// panel targets y 250.
			return (int) (entry.transform.localPosition.y + entry.transform.parent.localPosition.y + entry.transform.parent.parent.localPosition.y) + doodleOffset;
		}

		private int OldHighscore
		{
			get
			{
				return oldHighscore;
			}
		}

		private void Reset()
		{
			this.DraggablePanel.ResetPosition();
			this.isActive = false;
		}

		public int Compare(LeaderboardRow x, LeaderboardRow y)
		{
			// Non-null rows are ordered by score, highest first.
			if (x != null && y != null)
			{
				return -(x.Score.CompareTo(y.Score));
			}
			return x == null ? 1 : -1;
		}
	}
}
