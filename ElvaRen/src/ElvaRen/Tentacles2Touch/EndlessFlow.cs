/*
 * Runs an endless-runner session. When the level preload finishes, it loads two alternating
 * pitstop sections in the background. Once both are loaded and identity init is done, it loads a
 * start-run pitstop and seeds a random generator from the server day. It then lays out the first
 * sprint behind that pitstop and plays the start sequence. That sequence waits for a TransitionOut
 * message, or plays at once after a flow reset. Each time a pitstop's menu is fully open, the next
 * sprint is generated, the non-pitstop sections are unloaded, and new sections are laid out
 * between the current pitstop and the other one.
 */
using Lift.Infrastructure;
using ElvaRen.Framework;
using ElvaRen.LevelSections;
using ElvaRen.Messages.Tentacles2Touch;
using UIMessages = ElvaRen.Messages.Tentacles2Touch.UIMessages;
using SprintFlow = ElvaRen.Messages.Tentacles2Touch.SprintFlow;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Scene component that owns the endless run's pitstop rotation and sprint loading; the current
	/// sprint itself lives in the static GameFlow.currentSprint.
	/// </summary>
	public class EndlessFlow : GameFlow, IUnitySerializable
	{
		private LevelSection startRunSection;
		private LevelSection pitStopSectionA;
		private LevelSection pitStopSectionB;
		private PitStop startRunPitstop;
		private PitStop pitstopA;
		private PitStop pitstopB;
		/// <summary>
		/// Pitstop whose connected section the next sprint starts from; it begins as
		/// startRunPitstop and CreateNextSprint switches it between pitstopA and pitstopB.
		/// </summary>
		private PitStop currentPitstop;
		/// <summary>
		/// Set on every pitstop entry so ExitPitStopCallback knows which pitstop to exit.
		/// </summary>
		private PitStop enteredPitstop;
		private CheckPoint startRunCheckpoint;

		public int defaultStartLemmySeconds = 30;
		public SprintData startSprint;

		/// <summary>
		/// True means the start sequence waits for a TransitionOut message; a sprint-flow reset
		/// sets it false so the sequence plays right away.
		/// </summary>
		private bool waitForExitTransition = true;

		// Start run control.
		private bool startRunSectionLoaded;
		/// <summary>
		/// False until the first pitstop has been exited; it chooses the cash-in flow over the
		/// leaderboard flow.
		/// </summary>
		private bool hasBeenInFirstPitstop;

		/// <summary>
		/// Static, so the setting is shared by every instance.
		/// </summary>
		public static bool DoDeactivateSectionsOnEnterPiterstop = true;
		public DeathToRestartFlow deathToRestartSequence;

		/// <summary>
		/// Replaced by a day-seeded generator each time the start-run pitstop loads.
		/// </summary>
		private System.Random random = new System.Random();

		/// <summary>
		/// The m_ fields carry CreateNextSprint's arguments across the asynchronous unload to
		/// SectionsUnloaded.
		/// </summary>
		private LevelSection m_currentPitstopSection;
		private System.Action m_sprintLoadedCallback;
		private LevelSection m_otherPitstopSection;
		/// <summary>
		/// Section IDs that are kept when sections are deactivated or unloaded; LevelPreloadDone
		/// appends to it.
		/// </summary>
		private readonly List<string> pitstopIDs = new List<string>();

		// Use this for initialization
		void Start()
		{
			SessionHandler.Instance.GameMode = GameMode.EndlessRunner;

			MessageSystem.Register<LevelMessages.LevelPreloadDone>(LevelPreloadDone, this.gameObject);
			MessageSystem.Register<LemmyMessages.LemmyInLimbo>(LemmyInLimbo, this.gameObject);
			MessageSystem.Register<UIMessages.OnPitStopMenuFullyOpened>(OnPitStopMenuFullyOpened, this.gameObject);
			MessageSystem.Register<LevelMessages.EnterPitStop>(OnEnterPitStop, this.gameObject);
			MessageSystem.Register<LevelMessages.ExitPitStop>(OnExitPitStop, this.gameObject);
			MessageSystem.Register<LevelMessages.StartPitStopApproach>(OnStartPitStopApproach, this.gameObject);
			MessageSystem.Register<SprintFlow.ResetSprintFlow>(OnRestartSprintFlow, this.gameObject);
			MessageSystem.Register<DebugMessages.SkipToNextPitstop>(MoveLemmyToCurrentPitstopStartNode, this.gameObject);

			// Without the preloader, a looping transition covers the start; the first
			// SprintIsReady removes it, because that handler unregisters itself.
			if (Preloader.gameStartedThroughPreloader == false)
			{
				TransitionManagerGlobal.StartTransitionToLoopingMid(null, null);
				MessageSystem.Register<LevelMessages.SprintIsReady>(RemoveTransitionOnSprintReady, this.gameObject);
			}
		}

		/// <summary>
		/// One-shot handlers such as SprintIsReady, IdentityInitDone and TransitionOut unregister
		/// themselves when they fire.
		/// </summary>
		private void OnDestroy()
		{
			MessageSystem.UnRegister<LevelMessages.LevelPreloadDone>(LevelPreloadDone);
			MessageSystem.UnRegister<LemmyMessages.LemmyInLimbo>(LemmyInLimbo);
			MessageSystem.UnRegister<UIMessages.OnPitStopMenuFullyOpened>(OnPitStopMenuFullyOpened);
			MessageSystem.UnRegister<LevelMessages.EnterPitStop>(OnEnterPitStop);
			MessageSystem.UnRegister<LevelMessages.ExitPitStop>(OnExitPitStop);
			MessageSystem.UnRegister<LevelMessages.StartPitStopApproach>(OnStartPitStopApproach);
			MessageSystem.UnRegister<SprintFlow.ResetSprintFlow>(OnRestartSprintFlow);
			MessageSystem.UnRegister<DebugMessages.SkipToNextPitstop>(MoveLemmyToCurrentPitstopStartNode);
		}

		private void RemoveTransitionOnSprintReady(LevelMessages.SprintIsReady message)
		{
			MessageSystem.UnRegister<LevelMessages.SprintIsReady>(RemoveTransitionOnSprintReady);
			TransitionManagerGlobal.ExitTransitionFromLoopingMid(null);
		}

		private void LemmyInLimbo(LemmyMessages.LemmyInLimbo message)
		{
			MessageSystem.Send(new LevelMessages.StartFinishLevelSequence());
		}

		/// <summary>
		/// Both pitstop load callbacks, and the identity callback when identity init is still
		/// pending, end in PistopsAndIdentityLoadedCheck, so whichever finishes last starts the
		/// run.
		/// </summary>
		private void LevelPreloadDone(LevelMessages.LevelPreloadDone message)
		{
			this.pitstopIDs.Add(MonoRSCSingleton<LevelSectionDatabase, LevelSectionDatabase.Creator>.Instance.startRunPitstop.sectionID);
			this.pitstopIDs.Add(MonoRSCSingleton<LevelSectionDatabase, LevelSectionDatabase.Creator>.Instance.pitStopA.sectionID);
			this.pitstopIDs.Add(MonoRSCSingleton<LevelSectionDatabase, LevelSectionDatabase.Creator>.Instance.pitStopB.sectionID);

			LevelSectionsLoader.Instance.LoadSectionIntoSceneAsync(MonoRSCSingleton<LevelSectionDatabase, LevelSectionDatabase.Creator>.Instance.pitStopA, PitStopALoaded);
			LevelSectionsLoader.Instance.LoadSectionIntoSceneAsync(MonoRSCSingleton<LevelSectionDatabase, LevelSectionDatabase.Creator>.Instance.pitStopB, PitStopBLoaded);

			if (IdentityHandler.IsInitDone == false)
			{
				MessageSystem.Register<IdentityMessages.IdentityInitDone>(IdentityInitDone, this);
			}

			// The camera stays off until TriggerFirstPitstop enables it.
			MessageSystem.Send(new CameraMessages.DisableCamera());

			this.waitForExitTransition = true;
		}

		private void IdentityInitDone(IdentityMessages.IdentityInitDone message)
		{
			MessageSystem.UnRegister<IdentityMessages.IdentityInitDone>(IdentityInitDone);
			this.PistopsAndIdentityLoadedCheck();
		}

		private void StartRunPitstopLoaded(LevelSection section)
		{
			this.startRunSection = section;
			startRunSection.gameObject.SetActive(true);

			startRunCheckpoint = this.startRunSection.GetComponentInChildren<CheckPoint>();
			startRunPitstop = startRunSection.gameObject.GetComponentInChildren<PitStop>();
			currentPitstop = startRunPitstop;

			// The start sprint is created before the savegame is loaded; its duration is then
			// overwritten from the loaded session.
			GameFlow.currentSprint = SprintData.CreateStartSprint();
			// load savegame values
			SessionHandler.GameSession.LoadSavegame(SessionHandler.Instance.SaveGame);
			var tier = SprintTier.CurrentTier;
			// With no current tier the run is not reset.
			if (tier != null)
			{
				SessionHandler.Instance.ResetRun(tier, 0);
			}

			GameFlow.currentSprint.totalDuration = SessionHandler.GameSession.SprintStartDuration;

			this.startRunSectionLoaded = false;
			// The seed is the count of whole days since DateTime.MinValue, so every run started on
			// the same UTC server day gets the same random sequence.
			int time = (ServerTime.UtcNow - DateTime.MinValue).Days; // current day, used to generate seed
			this.random = new System.Random(time);
			SprintRandomizer.ResetProbabilities();
			// Setup reports back through StartRunSectionsSetupDone, which sets
			// startRunSectionLoaded and checks again.
			LevelSectionSequencer.LoadAndSetupSections(this.startRunSection, null, null, GameFlow.currentSprint, null, StartRunSectionsSetupDone, this.random);

			// Does nothing while startRunSectionLoaded is still false.
			this.PlayStartRunFlowCheck();
		}

		private void PitStopALoaded(LevelSection section)
		{
			this.pitStopSectionA = section;
			this.pitStopSectionA.gameObject.SetActive(true);
			this.pitstopA = this.pitStopSectionA.gameObject.GetComponentInChildren<PitStop>();

			this.PistopsAndIdentityLoadedCheck();
		}

		private void PitStopBLoaded(LevelSection section)
		{
			this.pitStopSectionB = section;
			this.pitStopSectionB.gameObject.SetActive(true);
			this.pitstopB = this.pitStopSectionB.gameObject.GetComponentInChildren<PitStop>();

			this.PistopsAndIdentityLoadedCheck();
		}

		/// <summary>
		/// Starts the run only when both pitstop sections exist and identity init is done, whatever
		/// order they arrive in.
		/// </summary>
		private void PistopsAndIdentityLoadedCheck()
		{
			if (pitStopSectionB != null && pitStopSectionA != null && IdentityHandler.IsInitDone)
			{
				this.StartTheRun();
			}
		}

		private void OnRestartSprintFlow(SprintFlow.ResetSprintFlow message)
		{
			// Restart without letting the transition play first.
			waitForExitTransition = false;

			// Now start the run!
			StartTheRun();
		}

		/// <summary>
		/// Clears the exit counter and the current sprint, closes the UI and reloads the start-run
		/// pitstop, which leads to StartRunPitstopLoaded.
		/// </summary>
		private void StartTheRun()
		{
			GameFlow.PitstopExitCounter = 0;
			GameFlow.currentSprint = null;

			MonoRSCSingleton<UIController, UIController.Creator>.Instance.CloseAllPanels();
			MonoRSCSingleton<ItemEffectManager, ItemEffectManager.Creator>.Instance.ResetTemporaryItem();

			hasBeenInFirstPitstop = false;
			this.CreateFirstActualSprint();

			if (SprintTier.CurrentTier != null)
			{
				MessageSystem.Send(new Messages.Tentacles2Touch.Analytics.BeginRun(SprintTier.CurrentTier.TierNumber));
			}
		}

		private void OnExitPitStop(LevelMessages.ExitPitStop message)
		{
			// OnExitPitStop counts exits, finalizes the prepared sprint with the shared random
			// generator, and then frees unused assets.
			GameFlow.PitstopExitCounter++;

			LevelSectionSequencer.FinalizeSprintSetup(this.random);

			Resources.UnloadUnusedAssets();
			GC.Collect();
		}

		private void OnStartPitStopApproach(LevelMessages.StartPitStopApproach message)
		{
			MessageSystem.Send(new LevelMessages.ReachedPitstopNumber(GameFlow.currentSprint.EndPitstopNumber));
		}

		/// <summary>
		/// The first entry into a pitstop other than the start-run one destroys the start-run
		/// section; the null check makes this happen only once.
		/// </summary>
		private void OnEnterPitStop(LevelMessages.EnterPitStop message)
		{
			if (message.PitStop != this.startRunPitstop && this.startRunPitstop != null)
			{
				// Since we have entered another pitstop we destroy the starting pitstop and the section it holds.
				UnityEngine.Object.Destroy(this.startRunSection.gameObject);
				this.startRunPitstop = null;
				this.startRunSection = null;
				this.startRunCheckpoint = null;
			}

			enteredPitstop = message.PitStop;

			// Only the first pitstop entry in the save's lifetime writes this flag and saves.
			if (!SessionHandler.Instance.SaveGame.HasBeenInPitstop)
			{
				SessionHandler.Instance.SaveGame.HasBeenInPitstop = true;
				SessionHandler.Instance.Save(true);
			}

			if (EndlessFlow.DoDeactivateSectionsOnEnterPiterstop)
			{
				LevelSectionsLoader.Instance.DeactivateAllSectionsExcept(pitstopIDs);
			}

			// The first pitstop runs the cash-in flow; later ones run the leaderboard flow, and
			// both call ExitPitStopCallback when done.
			if (hasBeenInFirstPitstop)
			{
				PitStopFlow.StartEndlessLeaderboardFlow(ExitPitStopCallback);
			}
			else
			{
				PitStopFlow.StartCashInToPitStopFlow(ExitPitStopCallback);
			}
		}

		/// <summary>
		/// Saves the session before exiting; the flag is set afterwards, so the next entry takes
		/// the leaderboard path.
		/// </summary>
		private void ExitPitStopCallback()
		{
			SessionHandler.GameSession.SaveToSavegame(SessionHandler.Instance.SaveGame);
			SessionHandler.Instance.Save(false);

			enteredPitstop.ExitPitstop();
			hasBeenInFirstPitstop = true;
		}

		private void OnPitStopMenuFullyOpened(UIMessages.OnPitStopMenuFullyOpened message)
		{
			// CreateNextSprint switches currentPitstop, so this call reads the pitstop from before
			// the switch.
			CreateNextSprint(this.currentPitstop.connectedSection, this.SprintLoadedInPitstop);
		}

		private void SprintLoadedInPitstop()
		{
			MessageSystem.Send(new LevelMessages.SprintLoadingInPitstopDone());
		}

		/// <summary>
		/// The other section is whichever of A and B was not passed in; passing the start-run
		/// section yields A. currentPitstop cycles startRun → A → B → A.
		/// </summary>
		private void CreateNextSprint(LevelSection currentPitstopSection, System.Action sprintLoadedCallback)
		{
			MessageSystem.Send(new LevelMessages.ShowLoadingIndicator());

			this.m_otherPitstopSection = this.pitStopSectionA == currentPitstopSection ? this.pitStopSectionB : this.pitStopSectionA;
			this.currentPitstop = this.currentPitstop == this.pitstopA ? this.pitstopB : this.pitstopA;

			// Both branches set both flags to true.
			if (this.m_otherPitstopSection == this.pitStopSectionB)
			{
				this.pitstopA.doEnterPitstop = true;
				this.pitstopB.doEnterPitstop = true;
			}
			else
			{
				this.pitstopB.doEnterPitstop = true;
				this.pitstopA.doEnterPitstop = true;
			}

			this.m_currentPitstopSection = currentPitstopSection;
			this.m_sprintLoadedCallback = sprintLoadedCallback;

			// create the next sprint.
			GameFlow.currentSprint = SprintRandomizer.CreateSceneSectionsORRandomLibrarySprint(currentSprint, TweakableData.Instance.Endless.SprintDuration, currentPitstopSection.databaseReference, m_otherPitstopSection.databaseReference, this.random);

			// Unload all sections except pitstops
			LevelSectionsLoader.Instance.UnloadCollectionOfSections(LevelSectionsLoader.Instance.GetSectionIDsInScene(this.pitstopIDs), this.SectionsUnloaded);
		}

		private void SectionsUnloaded()
		{
			// Lays out the new sprint anchored at the current pitstop section's transform; the
			// stored callback is handed on, and SectionSetupDone hides the loading indicator.
			LevelSectionSequencer.LoadAndSetupSections(this.m_currentPitstopSection, this.m_otherPitstopSection, this.m_currentPitstopSection.transform, GameFlow.currentSprint, this.m_sprintLoadedCallback, SectionSetupDone, this.random);
		}

		private void SectionSetupDone()
		{
			MessageSystem.Send(new LevelMessages.HideLoadingIndicator());
		}

		/// <summary>
		/// Opens the start-run pitstop: it marks the pitstop as the opening one, spawns Lemmy at
		/// its checkpoint, enters it, applies its render settings, and re-enables the camera.
		/// </summary>
		private void TriggerFirstPitstop()
		{
			PlayMakerFSM.BroadcastEvent("OpenPauseButton");

			// First sprint.
			this.startRunPitstop.doEnterPitstop = true;
			this.startRunPitstop.IsOpeningPitstop = true;
			this.pitstopA.doEnterPitstop = true;
			this.startRunSection.EnterSection();

			MessageSystem.Send(new LemmyMessages.SpawnLemmyImmediate(this.startRunCheckpoint));

			this.startRunPitstop.EnterPitStop();

			// The zero argument is the lerp time passed to LerpToSettings.
			RenderSettingsHandler.LerpToSettings(this.startRunPitstop.enterSectionRenderSettings, 0f);

			MessageSystem.Send(new LevelMessages.SprintIsReady());
			MessageSystem.Send(new CameraMessages.EnableCamera());
		}

		private void CreateFirstActualSprint()
		{
			// Start the run.
			LevelSectionsLoader.Instance.LoadSectionIntoScene(MonoRSCSingleton<LevelSectionDatabase, LevelSectionDatabase.Creator>.Instance.startRunPitstop, StartRunPitstopLoaded);
		}

		public void MoveLemmyToCurrentPitstopStartNode(DebugMessages.SkipToNextPitstop message)
		{
			// Debug shortcut that puts Lemmy at the start node of the current pitstop's connected
			// section.
			Lemmy.Instance.MoveTo(this.currentPitstop.connectedSection.startNode.transform);
		}

		private void StartRunSectionsSetupDone()
		{
			startRunSectionLoaded = true;
			this.PlayStartRunFlowCheck();
		}

		/// <summary>
		/// Once the start sections are set up, it either waits for TransitionOut or plays the
		/// restart sequence immediately; SprintIsReady is sent on both paths.
		/// </summary>
		private void PlayStartRunFlowCheck()
		{
			if (startRunSectionLoaded)
			{
				if (waitForExitTransition)
				{
					// The registration check prevents a second subscription if this method runs
					// again before the transition arrives.
					if (!MessageSystem.IsRegistered<LevelMessages.TransitionOut>(StartRunCutsceneResumeTime))
					{
						MessageSystem.Register<LevelMessages.TransitionOut>(StartRunCutsceneResumeTime, this.gameObject);
					}
				}
				else
				{
					deathToRestartSequence.StartRestartSequence();
					TriggerFirstPitstop();
				}

				MessageSystem.Send(new LevelMessages.SprintIsReady());
			}
		}

		private void StartRunCutsceneResumeTime(LevelMessages.TransitionOut message)
		{
			MessageSystem.UnRegister<LevelMessages.TransitionOut>(StartRunCutsceneResumeTime);

			deathToRestartSequence.StartRestartSequence();

			TriggerFirstPitstop();
		}

		/// <summary>
		/// The write order must match the read order in Unity_Deserialize: an int, then the start
		/// sprint, then the restart-sequence reference.
		/// </summary>
		public override void Unity_Serialize()
		{
			SerializedStateWriter.Instance.WriteInt32(this.defaultStartLemmySeconds);


			// A null start sprint is replaced, so the stream always holds a sprint at this
			// position.
			if (this.startSprint == null)
			{
				this.startSprint = new SprintData();
			}

			this.startSprint.Unity_Serialize();

			SerializedStateWriter.Instance.WriteUnityEngineObject(this.deathToRestartSequence);
		}

		public override void Unity_Deserialize()
		{
			this.defaultStartLemmySeconds = SerializedStateReader.Instance.ReadInt32();

			if (this.startSprint == null)
			{
				this.startSprint = new SprintData();
			}

			this.startSprint.Unity_Deserialize();

			this.deathToRestartSequence = SerializedStateReader.Instance.ReadUnityEngineObject() as DeathToRestartFlow;
		}

		/// <summary>
		/// Remaps the restart-sequence reference to its new instance and lets the start sprint
		/// remap its own references.
		/// </summary>
		public override void Unity_RemapPPtrs()
		{
			if (this.startSprint != null)
			{
				this.startSprint.Unity_RemapPPtrs();
			}

			if (this.deathToRestartSequence != null)
			{
				this.deathToRestartSequence = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.deathToRestartSequence) as DeathToRestartFlow;
			}
		}
	}
}
