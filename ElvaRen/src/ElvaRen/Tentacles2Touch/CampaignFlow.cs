/*
 * Runs the campaign game mode. When the level preload finishes, it loads the two alternating pit
 * stop sections A and B asynchronously. Once both are loaded and identity init is done, it starts
 * a run: either the intro pit stop with the intro cutscene and tutorial sprint, or the start-run
 * pit stop. Each loading step reports back through a callback that sets a flag and calls a check
 * method, so gameplay begins only after every prerequisite has arrived, in whatever order. When
 * the pit stop menu is open, the next sprint is generated and laid out between the current pit
 * stop and the other one, so A and B take turns. State is shared through the static Instance and
 * GameFlow.currentSprint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;
using static ElvaRen.Messages.Tentacles2Touch.CutsceneMessages;
using static ElvaRen.Messages.Tentacles2Touch.DebugMessages;
using static ElvaRen.Messages.Tentacles2Touch.IdentityMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SprintFlow;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.LevelSections;

using static Core;

using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Besides the flow logic, the class writes and reads its serialized fields by hand through the
	/// Unity_ methods at the end.
	/// </summary>
	public class CampaignFlow : GameFlow, UnityEngine.IUnitySerializable {
		private LevelSection startRunSection;
		private LevelSection introSection;
		private LevelSection pitStopSectionA;
		private LevelSection pitStopSectionB;

		private PitStop introPitstop;
		private PitStop startRunPitstop;
		private PitStop pitstopA;
		private PitStop pitstopB;
		/// <summary>
		/// This is the pit stop whose connected section the next sprint starts from.
		/// CreateNextSprint swaps it between pitstopA and pitstopB, and the SkipToNextPitstop
		/// handler reads it.
		/// </summary>
		private PitStop currentPitstop;
		/// <summary>
		/// Set from each EnterPitStop message so that ExitPitStopCallback can call ExitPitstop on
		/// the same pit stop.
		/// </summary>
		private PitStop enteredPitstop;

		private CheckPoint startRunCheckpoint;
		private CheckPoint introCheckpoint;

		public SprintData tutorialSprint;
		public SprintData startSprint;

		/// <summary>
		/// Holds the section IDs of the intro, start-run, A and B pit stops, filled in
		/// LevelPreloadDone. It is passed to DeactivateAllSectionsExcept on pit stop entry and to
		/// GetSectionIDsInScene before the sections are unloaded for the next sprint.
		/// </summary>
		private readonly List<string> pitstopIDs = new List<string>();

		public int defaultStartLemmySeconds = 30;

		private bool cutsceneLoaded;
		private bool tutorialSectionsLoaded;
		/// <summary>
		/// While true, the start-run path waits for a TransitionOut message before triggering the
		/// first pit stop. ResetSprintFlow clears it, so a restart triggers the pit stop as soon as
		/// its sections are set up.
		/// </summary>
		private bool waitForExitTransition = true;
		private AnimatedCutsceneController introCutscene;
		private bool startRunSectionLoaded;
		/// <summary>
		/// isLoadingTutorial and loadingSprint together tell OnCloudSaveLoadDone whether a tutorial
		/// start is still waiting and needs PlayIntroFlowCheck run again.
		/// </summary>
		private bool isLoadingTutorial;
		private bool loadingSprint;

		private LevelSection m_currentPitstopSection;
		/// <summary>
		/// These two fields, with m_otherPitstopSection, keep the CreateNextSprint arguments for
		/// SectionsUnloaded, which runs later once the asynchronous unload completes.
		/// </summary>
		private System.Action m_sprintLoadedCallback;
		private LevelSection m_otherPitstopSection;

		public static bool DoDeactivateSectionsOnEnterPiterstop = true;

		private static CampaignFlow Instance { get; set; }

		/// <summary>
		/// Compares the current sprint with tutorialSprint by reference. It returns false when no
		/// CampaignFlow exists.
		/// </summary>
		public static bool IsInTutorial {
			get { return (Instance != null && currentSprint == Instance.tutorialSprint); }
		}

		// ReSharper disable once RedundantDefaultFieldInitializer
		private System.Random random = new System.Random();

		public DeathToRestartFlow deathToRestartSequence;

		/// <summary>
		/// The SkipToNextPitstop handler is registered with the game object rather than the
		/// component as owner. When the game was not started through the preloader, this component
		/// opens the looping transition itself and closes it on the first SprintIsReady.
		/// </summary>
		void Start() {
			SessionHandler.Instance.GameMode = GameMode.Campaign;
			MessageSystem.Register<LevelPreloadDone>(LevelPreloadDone, this);
			MessageSystem.Register<LemmyInLimbo>(LemmyInLimbo, this);
			MessageSystem.Register<LemmyDamage>(LemmyDamaged, this);
			MessageSystem.Register<OnPitStopMenuFullyOpened>(OnPitStopMenuFullyOpened, this);
			MessageSystem.Register<EnterPitStop>(OnEnterPitStop, this);
			MessageSystem.Register<ExitPitStop>(OnExitPitStop, this);
			MessageSystem.Register<StartPitStopApproach>(OnStartPitStopApproach, this);
			MessageSystem.Register<ResetSprintFlow>(OnRestartSprintFlow, this);
			MessageSystem.Register<StartSprintFlow>(OnStartSprintFlow, this);
			MessageSystem.Register<SwitchGameMode>(this.OnSwitchGameMode, this);
			MessageSystem.Register<CloudLoadDone>(OnCloudSaveLoadDone, this);
			MessageSystem.Register<BeforeSave>(this.OnBeforeSave, this);
			MessageSystem.Register<SkipToNextPitstop>(this.MoveLemmyToCurrentPitstopStartNode, this.gameObject);

			if(!Preloader.gameStartedThroughPreloader){
				// The preloader already started the transition from looper to loadinglevel
				TransitionManagerGlobal.StartTransitionToLoopingMid(null, null);
				MessageSystem.Register<SprintIsReady>(this.RemoveTransitionOnSprintReady, this.gameObject);
			}
		}

		void OnBeforeSave(BeforeSave message) {
			// Stores the sprint's remaining duration in the session, and StartRunPitstopLoaded
			// restores it from there on the next start.
			SessionHandler.GameSession.SprintStartDuration = currentSprint.totalDuration;
		}

		void LemmyDamaged(LemmyDamage message) {
			// Each damage takes the tier's per-death difficulty off the sprint duration, clamped
			// at zero. For example, with 40 and a per-death value of 15, the duration goes to 25,
			// then 10, then 0 instead of -5.
			currentSprint.totalDuration -= SprintTier.CurrentTier.PerDeathAddedDifficulty;
			currentSprint.totalDuration = Math.Max(currentSprint.totalDuration, 0);
		}

		private void OnSwitchGameMode(SwitchGameMode obj)
		{
			// Destroying the game object triggers OnDestroy, which unregisters every handler.
			Destroy(this.gameObject);
		}
		void Awake() {
			// Instance is set in Awake, so IsInTutorial already works before Start runs.
			Instance = this; 

		}
		void OnDestroy() {

			Instance = null;

			MessageSystem.UnRegister<LevelPreloadDone>(LevelPreloadDone);
			MessageSystem.UnRegister<LemmyInLimbo>(LemmyInLimbo);
			MessageSystem.UnRegister<LemmyDamage>(LemmyDamaged);
			MessageSystem.UnRegister<OnPitStopMenuFullyOpened>(OnPitStopMenuFullyOpened);
			MessageSystem.UnRegister<EnterPitStop>(OnEnterPitStop);
			MessageSystem.UnRegister<ExitPitStop>(OnExitPitStop);
			MessageSystem.UnRegister<StartPitStopApproach>(OnStartPitStopApproach);
			MessageSystem.UnRegister<ResetSprintFlow>(OnRestartSprintFlow);
			MessageSystem.UnRegister<StartSprintFlow>(OnStartSprintFlow);
			MessageSystem.UnRegister<SwitchGameMode>(this.OnSwitchGameMode);
			MessageSystem.UnRegister<CloudLoadDone>(OnCloudSaveLoadDone);
			MessageSystem.UnRegister<BeforeSave>(this.OnBeforeSave);
			MessageSystem.UnRegister<SkipToNextPitstop>(this.MoveLemmyToCurrentPitstopStartNode);
		}

		private void RemoveTransitionOnSprintReady(SprintIsReady message)
		{
			// The handler unregisters itself first, so only the first SprintIsReady ends the
			// transition.
			MessageSystem.UnRegister<SprintIsReady>(this.RemoveTransitionOnSprintReady);
			TransitionManagerGlobal.ExitTransitionFromLoopingMid(null);
		}

		private void LemmyInLimbo(LemmyInLimbo message) {
			MessageSystem.Send<StartFinishLevelSequence>(new StartFinishLevelSequence());
		}

		private void LevelPreloadDone(LevelPreloadDone message) {

			// The four pit stop IDs are recorded before any section loads, so the deactivation and
			// unloading later in the run can find them.
			pitstopIDs.Add(LevelSectionDatabase.Instance.introPitstop.sectionID);
			pitstopIDs.Add(LevelSectionDatabase.Instance.startRunPitstop.sectionID);
			pitstopIDs.Add(LevelSectionDatabase.Instance.pitStopA.sectionID);
			pitstopIDs.Add(LevelSectionDatabase.Instance.pitStopB.sectionID);


			// The two loads complete in any order. Each callback calls
			// PistopsAndIdentityLoadedCheck, and the run starts on whichever prerequisite arrives
			// last.
			LevelSectionsLoader.Instance.LoadSectionIntoSceneAsync(LevelSectionDatabase.Instance.pitStopA, PitStopALoaded);
			LevelSectionsLoader.Instance.LoadSectionIntoSceneAsync(LevelSectionDatabase.Instance.pitStopB, PitStopBLoaded);

			// Identity init is the third prerequisite. Its handler unregisters itself and runs the
			// same check.
			MessageSystem.Register<IdentityInitDone>(this.IdentityInitDone, this);

			MessageSystem.Send(new DisableCamera());

			// This resets the first-start behaviour, so the start-run path waits for the exit
			// transition.
			waitForExitTransition = true;
		}

		void IdentityInitDone(IdentityInitDone message)
		{
			MessageSystem.UnRegister<IdentityInitDone>(this.IdentityInitDone);
			PistopsAndIdentityLoadedCheck();
		}

		private void StartRunPitstopLoaded(LevelSection section)
		{
			startRunSection = section;
			startRunSection.gameObject.SetActive(true);

			startRunCheckpoint = startRunSection.GetComponentInChildren<CheckPoint>();
			startRunPitstop = startRunSection.gameObject.GetComponentInChildren<PitStop>();
			currentPitstop = startRunPitstop;

			// The order matters. A fresh start sprint is created, the save is loaded into the
			// session, and the run is reset for the active tier with the saved ripped eyes. Only
			// then is the duration overwritten with the value OnBeforeSave stored.
			currentSprint = SprintData.CreateStartSprint();
			SessionHandler.GameSession.LoadSavegame(SessionHandler.Instance.SaveGame);
			SprintTier activeTier = SprintTier.CurrentTier;

			if (activeTier != null)
			{
				SessionHandler.Instance.ResetRun(activeTier, SessionHandler.GameSession.RippedEyes);
			}

			currentSprint.totalDuration = SessionHandler.GameSession.SprintStartDuration;

			// The flag is cleared before setup starts. The PlayStartRunFlowCheck call that follows
			// does nothing unless StartRunSectionsSetupDone has already set it back to true.
			startRunSectionLoaded = false;
			LevelSectionSequencer.LoadAndSetupSections(this.startRunSection, null, null, currentSprint, null, StartRunSectionsSetupDone, random);

			PlayStartRunFlowCheck();
		}

		private void IntroPitstopLoaded(LevelSection section)
		{
			introSection = section;
			introSection.gameObject.SetActive(true);
			introCheckpoint = introSection.GetComponentInChildren<CheckPoint>();
			introPitstop = introSection.gameObject.GetComponentInChildren<PitStop>();

			// Lays the tutorial sections between the intro section and pit stop A's connected
			// section, so pitstopA must already be set by this point.
			LevelSectionSequencer.LoadAndSetupSections(introSection, pitstopA.connectedSection, null, this.tutorialSprint, null,
			                                           TutorialSectionsSetupDone, random);

			// The cutscene scene is loaded additively once. If it is still held, the handler is
			// called directly with a Loaded message that wraps it.
			if (introCutscene == null) {
				MessageSystem.Register<Loaded>(IntroCutsceneLoaded, this.gameObject);
				Application.LoadLevelAdditiveAsync("IntroCutscene");
			} else {
				IntroCutsceneLoaded(new Loaded(introCutscene));
			}
		}

		private void PitStopALoaded(LevelSection section) {
			pitStopSectionA = section;
			pitStopSectionA.gameObject.SetActive(true);
			pitstopA = pitStopSectionA.gameObject.GetComponentInChildren<PitStop>();
			PistopsAndIdentityLoadedCheck();
		}

		private void PitStopBLoaded(LevelSection section) {
			pitStopSectionB = section;
			pitStopSectionB.gameObject.SetActive(true);
			pitstopB = pitStopSectionB.gameObject.GetComponentInChildren<PitStop>();
			PistopsAndIdentityLoadedCheck();
		}

		private void PistopsAndIdentityLoadedCheck() {
			// All three prerequisites must hold. Each of the three callbacks calls this check, so
			// the first two to arrive do nothing.
			if (pitStopSectionB != null && pitStopSectionA != null && IdentityHandler.IsInitDone) {
				this.StartTheRun();
			}
		}

		void OnRestartSprintFlow(ResetSprintFlow message) {
			waitForExitTransition = false;
		}

		private void OnStartSprintFlow(StartSprintFlow obj)
		{
			this.StartTheRun();
		}

		private void StartTheRun()
		{
			// Find and create the appropriate sprint in the game flow and send it to LevelSetup.
			// Seems like it would mostly be a check to see if this is the first time the player has started playing, if so start with the tutorial.
			currentSprint = null; // deleting current sprint data
			// The pit stop exit counter starts again from zero for each new run.
			GameFlow.PitstopExitCounter = 0;

			UIController.Instance.CloseAllPanels();
			ItemEffectManager.Instance.ResetTemporaryItem();

			loadingSprint = true;
			// The tutorial is chosen when the save has never reached a pit stop or when a restart
			// forces the intro. Otherwise the run begins at the start-run pit stop.
			if (!SessionHandler.Instance.SaveGame.HasBeenInPitstop || SessionHandler.Instance.ForceIntroOnRestart)
			{
				isLoadingTutorial = true;
				CreateTutorialSprint();
			}
			else
			{
				isLoadingTutorial = false;
				CreateFirstActualSprint();
			}

			if (SprintTier.CurrentTier != null)
			{
				MessageSystem.Send(new BeginRun(SprintTier.CurrentTier.TierNumber));
			}
		}

		private void OnExitPitStop(ExitPitStop message) {

			// Each exit counts one pit stop and finalizes the setup of the sprint that was loaded
			// while the menu was open.
			GameFlow.PitstopExitCounter ++;
			LevelSectionSequencer.FinalizeSprintSetup(random);
			// Unused assets are unloaded and a collection is forced only outside the tutorial.
			if (!IsInTutorial) {
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
		}



		private void OnStartPitStopApproach(StartPitStopApproach message) {
			MessageSystem.Send(new ReachedPitstopNumber(GameFlow.currentSprint.EndPitstopNumber));
		}

		private void OnEnterPitStop(EnterPitStop message) {

			// The intro section is a one-off and is destroyed on the first pit stop entry after
			// it.
			if (introPitstop != null) {
				Destroy(introSection.gameObject);
				introPitstop = null;
				introSection = null;
				introCheckpoint = null;
			}

			// The start-run section is destroyed as soon as a different pit stop is entered.
			// Entering the start-run pit stop itself keeps it.
			if (message.PitStop != startRunPitstop && startRunPitstop != null) {
				Destroy(startRunSection.gameObject);
				startRunPitstop = null;
				startRunSection = null;
				startRunCheckpoint = null;
			}

			enteredPitstop = message.PitStop;

			// The first pit stop entry ends tutorial step 0 and saves the flag. From then on
			// StartTheRun picks the start-run path.
			if (!SessionHandler.Instance.SaveGame.HasBeenInPitstop) {
				
				MessageSystem.Send(new TutorialStepEnd (0, "Start"));

				SessionHandler.Instance.SaveGame.HasBeenInPitstop = true;
				SessionHandler.Instance.Save(true);
			}

			if(DoDeactivateSectionsOnEnterPiterstop)
				LevelSectionsLoader.Instance.DeactivateAllSectionsExcept(pitstopIDs);

			// When the cash-in flow ends, ExitPitStopCallback saves and lets the entered pit stop
			// exit.
			PitStopFlow.StartCashInToPitStopFlow(ExitPitStopCallback);
		}

		private void ExitPitStopCallback() {
			// The session is written into the savegame before saving, so the save holds the run
			// state as it stands at pit stop exit.
			SessionHandler.GameSession.SaveToSavegame(SessionHandler.Instance.SaveGame);
			SessionHandler.Instance.Save(false);
			this.enteredPitstop.ExitPitstop();
		}

		// We do so called "old style" priming - so we load and setup the sections for the next Sprint just after opening the Pitstop screen so it's ready when the player is done with the shopping / stuff.

		private void OnPitStopMenuFullyOpened(OnPitStopMenuFullyOpened message) {
			StartCoroutine(CoCreateNextSprint());
		}

		IEnumerator CoCreateNextSprint() {
			MessageSystem.Send<ShowLoadingIndicator>();
			// WaitForSeconds runs on scaled time. The loading indicator is sent before this wait,
			// and the sprint generation only begins after it.
			yield return new WaitForSeconds(0.1f);
			CreateNextSprint(currentPitstop.connectedSection, SprintLoadedInPitstop);
		}

		private void SprintLoadedInPitstop() {
			MessageSystem.Send<SprintLoadingInPitstopDone>();
		}

		private void CreateNextSprint(LevelSection currentPitstopSection, System.Action sprintLoadedCallback)
		{
			// The other pit stop is the one not passed in, and currentPitstop flips at the same
			// time. For example, with pitStopSectionA as the argument, the other section is B, and
			// currentPitstop changes from pitstopA to pitstopB.
			m_otherPitstopSection = pitStopSectionA == currentPitstopSection ? pitStopSectionB : pitStopSectionA;
			currentPitstop = currentPitstop == pitstopA ? pitstopB : pitstopA;
			
			// Both branches set doEnterPitstop on both pit stops and differ only in the order.
			if( m_otherPitstopSection == pitStopSectionB )
			{
				pitstopA.doEnterPitstop = true;
				pitstopB.doEnterPitstop = true;
			}
			else
			{
				pitstopB.doEnterPitstop = true;
				pitstopA.doEnterPitstop = true;
			}

			m_currentPitstopSection = currentPitstopSection;			
			m_sprintLoadedCallback = sprintLoadedCallback;
			// In kiosk mode the minimum duration gets 25 added, for example 60 becomes 85. In both
			// cases the new sprint is built from the previous currentSprint.
			if (ConfigurationOverride.KioskMode)
			{
				currentSprint = SprintRandomizer.CreateSceneSectionsORRandomLibrarySprint(
				currentSprint, SprintTier.CurrentTier.MinimumDurationBetweenPitstops + 25, currentPitstopSection.databaseReference, m_otherPitstopSection.databaseReference, random);
			}
			else
			{
				currentSprint = SprintRandomizer.CreateSceneSectionsORRandomLibrarySprint(
				currentSprint, SprintTier.CurrentTier.MinimumDurationBetweenPitstops, currentPitstopSection.databaseReference, m_otherPitstopSection.databaseReference, random);
			}

			// The sprint sections are laid out only after this asynchronous unload calls
			// SectionsUnloaded.
			LevelSectionsLoader.Instance.UnloadCollectionOfSections(LevelSectionsLoader.Instance.GetSectionIDsInScene(pitstopIDs), SectionsUnloaded );
		}
		
		void SectionsUnloaded() {
			// Lays out the new sprint from the current pit stop section to the other one,
			// positioned from the current pit stop's transform. The stored callback
			// (SprintLoadedInPitstop) is passed through, and SectionSetupDone hides the loading
			// indicator.
			LevelSectionSequencer.LoadAndSetupSections(m_currentPitstopSection, m_otherPitstopSection, m_currentPitstopSection.transform, currentSprint, m_sprintLoadedCallback, SectionSetupDone, random);
		}
		
		void SectionSetupDone() {
			MessageSystem.Send<HideLoadingIndicator>();
		}

		private void TriggerFirstPitstop() {

			PlayMakerFSM.BroadcastEvent("OpenPauseButton");

			// The start-run pit stop is marked as the opening pit stop and entered at once, with
			// Lemmy spawned at its checkpoint. Pit stop A is armed so the sprint that follows ends
			// there.
			startRunPitstop.doEnterPitstop = true;
			startRunPitstop.IsOpeningPitstop = true;
			pitstopA.doEnterPitstop = true;

			startRunSection.EnterSection();
			MessageSystem.Send(new SpawnLemmyImmediate(startRunCheckpoint));
			
			startRunPitstop.EnterPitStop();
			// A duration of 0 is passed, so the pit stop's render settings apply on the spot.
			RenderSettingsHandler.LerpToSettings(startRunPitstop.enterSectionRenderSettings, 0);
			MessageSystem.Send<SprintIsReady>();
			MessageSystem.Send<EnableCamera>();
		}

		private void CreateTutorialSprint() {

			// The tutorial sprint ends at pit stop A, which becomes the current pit stop for the
			// first generated sprint.
			currentPitstop = pitstopA;
			pitstopA.doEnterPitstop = true;
			currentSprint = tutorialSprint;
			// The second argument is 0 here, where the start-run path passes the saved ripped
			// eyes.
			SessionHandler.Instance.ResetRun( SprintTier.CurrentTier, 0);
			LevelSectionsLoader.Instance.LoadSectionIntoScene(LevelSectionDatabase.Instance.introPitstop, IntroPitstopLoaded);
		}

		private void IntroCutsceneLoaded(Loaded message) {
			// Loaded messages for other cutscenes are ignored, and the handler stays registered
			// until the intro cutscene arrives.
			if (message.cutscene.name != "IntroCutscene") {
				return;
			}

			MessageSystem.UnRegister<Loaded>(IntroCutsceneLoaded);
			introCutscene = message.cutscene;
			cutsceneLoaded = true;

			PlayIntroFlowCheck();
		}

		private void TutorialSectionsSetupDone() {
			RenderSettingsHandler.LerpToSettings(introPitstop.enterSectionRenderSettings, 0);
			tutorialSectionsLoaded = true;

			PlayIntroFlowCheck(); 
		}

		void OnCloudSaveLoadDone(CloudLoadDone message) {
			// The initial cloud load may finish after the sections and the cutscene, so it runs
			// the intro check again while a tutorial start is pending.
			if (isLoadingTutorial && loadingSprint) {
				PlayIntroFlowCheck();
			}
		}

		private void PlayIntroFlowCheck() {
						// We wait to start up the intro cutscene and tutorial until both those things are loaded...
			if (tutorialSectionsLoaded && cutsceneLoaded && SaveGameHelper.InitialCloudLoadDone) {
				loadingSprint = false;
				// If the loaded save shows the player has already reached a pit stop and no intro
				// is forced, the cutscene is discarded and the start-run path is taken instead.
				if (SessionHandler.Instance.SaveGame.HasBeenInPitstop && !SessionHandler.Instance.ForceIntroOnRestart) {
					Destroy(introCutscene.gameObject);
					CreateFirstActualSprint();
				}
				else {
					// Ended hides and destroys the cutscene, and TimeResumed starts tutorial
					// gameplay. Each handler unregisters itself.
					MessageSystem.Register<Ended>(IntroCutsceneDone, this.gameObject);
					MessageSystem.Register<TimeResumed>(this.IntroCutsceneResumeTime, this.gameObject);

					introCutscene.PlayCutsceneLoadingTransitionOut();
					MessageSystem.Send(new SprintIsReady());

					MessageSystem.Send(new TutorialStepStart(0, "Start"));
				}

				// ForceIntroOnRestart is cleared once whichever path is chosen, so it applies to
				// only one start.
				SessionHandler.Instance.ForceIntroOnRestart = false;
			}


		}

		void IntroCutsceneResumeTime( TimeResumed message  ) {
			MessageSystem.UnRegister<TimeResumed>(this.IntroCutsceneResumeTime);
			this.StartTutorialGameplay();

		}

		private void IntroCutsceneDone(Ended message) {

			MessageSystem.UnRegister<Ended>(IntroCutsceneDone);

			introCutscene.gameObject.SetActive(false);

			MessageSystem.Send(new IntroSequenceDone());

			PlayMakerFSM.BroadcastEvent("IntroDone");

			Destroy(introCutscene.gameObject);
			introCutscene = null;
			cutsceneLoaded = false;
		}

		// ReSharper disable once InconsistentNaming
		private void StartTutorialGameplay() {
			// Both pit stops are armed before Lemmy spawns at the intro checkpoint and the intro
			// pit stop is entered.
			pitstopA.doEnterPitstop = true;
			pitstopB.doEnterPitstop = true;

			MessageSystem.Send<SprintIsReady>();
			MessageSystem.Send<EnableCamera>();
			MessageSystem.Send(new SpawnLemmyImmediate(introCheckpoint));

			introPitstop.EnterPitStop();

		}

		private void CreateFirstActualSprint() {
			LevelSectionsLoader.Instance.LoadSectionIntoScene(LevelSectionDatabase.Instance.startRunPitstop, StartRunPitstopLoaded);
		}

		public void MoveLemmyToCurrentPitstopStartNode(SkipToNextPitstop message) {
			// Moves Lemmy to the start node of the section connected to currentPitstop, which
			// CreateNextSprint has already flipped.
			Lemmy.Instance.MoveTo(currentPitstop.connectedSection.startNode.transform);
		}

		private void StartRunSectionsSetupDone() {
			startRunSectionLoaded = true;
			PlayStartRunFlowCheck();
		}

		private void PlayStartRunFlowCheck() {
			if (startRunSectionLoaded) {
				// On the waiting path the TransitionOut handler is registered only once, because
				// the IsRegistered check stops a second call from adding a duplicate.
				if (waitForExitTransition)
				{
					if (!MessageSystem.IsRegistered<TransitionOut>(StartRunCutsceneResumeTime))
					{
						MessageSystem.Register<TransitionOut>(this.StartRunCutsceneResumeTime, this.gameObject);
					}
				}
				else
				{
					// On a restart the sprint counts as loaded, and the restart sequence and first
					// pit stop run right away.
					loadingSprint = false;
					deathToRestartSequence.StartRestartSequence();
					this.TriggerFirstPitstop();
				}
				// SprintIsReady is sent on both paths as soon as the start-run sections are set
				// up.
				MessageSystem.Send(new SprintIsReady());
			}
		}

		/// <summary>
		/// The handler is one-shot. It unregisters itself before running the restart sequence and
		/// the first pit stop.
		/// </summary>
		void StartRunCutsceneResumeTime( TransitionOut message ) {
			MessageSystem.UnRegister<TransitionOut>(this.StartRunCutsceneResumeTime);
			deathToRestartSequence.StartRestartSequence();
			this.TriggerFirstPitstop();
		}

		public override void Unity_Serialize()
		{
			// Fields are written in a fixed order: the int, the tutorial sprint, the start sprint,
			// then the restart flow. Unity_Deserialize reads them in the same order, so the two
			// methods must change together.
			SerializedStateWriter.Instance.WriteInt32(this.defaultStartLemmySeconds);
			
			// Null sprints are replaced with new SprintData before writing, so each sprint always
			// writes its own fields.
			if (this.tutorialSprint == null)
			{
				this.tutorialSprint = new SprintData();
			}
			this.tutorialSprint.Unity_Serialize();
			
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
			
			if (this.tutorialSprint == null)
			{
				this.tutorialSprint = new SprintData();
			}
			this.tutorialSprint.Unity_Deserialize();
			
			if (this.startSprint == null)
			{
				this.startSprint = new SprintData();
			}
			this.startSprint.Unity_Deserialize();
			this.deathToRestartSequence = SerializedStateReader.Instance.ReadUnityEngineObject() as DeathToRestartFlow; 
		}

		public override void Unity_RemapPPtrs()
		{
			if (this.tutorialSprint != null)
			{
				this.tutorialSprint.Unity_RemapPPtrs();
			}
			if (this.startSprint != null)
			{
				this.startSprint.Unity_RemapPPtrs();
			}
			// The cast to object makes this a plain reference test that skips Unity's overloaded
			// equality.
			if ((object)this.deathToRestartSequence != null)
			{
				this.deathToRestartSequence = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.deathToRestartSequence) as DeathToRestartFlow;
			}
		}
	}
}
