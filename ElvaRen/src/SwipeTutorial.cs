/*
 * Shows a one-time power tutorial panel a few seconds after the player leaves the pit stop. On
 * ExitPitStop it picks the first unlocked power (shield, then bomb, then claw) whose tutorial has
 * not been shown, and starts a countdown. Update opens the panel when the countdown runs out,
 * unless LemmySpawned or LemmyDeath clears the pending state first. Opening tops up that power's
 * items, resets powers, marks the tutorial shown and stops time under the "SwipeTutorial" key. The
 * matching activation message later closes the panel, removes the stop and unregisters its
 * handler.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;

public class SwipeTutorial : MonoBehaviour, IUnitySerializable {

	public AnimatedPanel shieldTutorial;
	public AnimatedPanel bombTutorial;
	public AnimatedPanel clawTutorial;

	private float showTutorialCountdown;
	private bool isTutorialPending;

	/// <summary>
	/// Panel chosen on ExitPitStop. OpenTutorial compares it with the three fields to decide which
	/// power to handle, and the activation handlers close it and clear it.
	/// </summary>
	private AnimatedPanel tutorialToShow;

	/// <summary>
	/// Seconds between leaving the pit stop and the tutorial opening.
	/// </summary>
	private float delayAfterExitPitstop = 3f;
	
	void Awake() 
    {
        MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned>(LemmySpawned, gameObject);
        MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDeath>(LemmyDeath, gameObject);
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LevelMessages.ExitPitStop>(OnExitPitstop, gameObject);
	}

	/// <summary>
	/// Registered only in OpenTutorial for the shield panel. It undoes the time stop, closes the
	/// panel and unregisters itself, so later shield activations do nothing here.
	/// </summary>
	void OnShieldActivated(ElvaRen.Messages.Tentacles2Touch.PowerMessages.ShieldActivated message) 
    {
		TimeUtils.RemoveStopTime("SwipeTutorial");
		tutorialToShow.Close();
		tutorialToShow = null;
        MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.PowerMessages.ShieldActivated>(OnShieldActivated);
	}

    void OnBombActivated(ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated message)
    {
        TimeUtils.RemoveStopTime("SwipeTutorial");
        tutorialToShow.Close();
		tutorialToShow = null;
        MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated>(OnBombActivated);
    }

    void OnClawActivated(ElvaRen.Messages.Tentacles2Touch.PowerMessages.BezerkActivated message)
    {
        TimeUtils.RemoveStopTime("SwipeTutorial");
        tutorialToShow.Close();
		tutorialToShow = null;
        MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.PowerMessages.BezerkActivated>(OnClawActivated);
    }

	/// <summary>
	/// The else-if chain queues at most one tutorial per exit, shield first. When every power is
	/// locked or already shown, nothing is assigned and tutorialToShow keeps its previous value.
	/// </summary>
	void OnExitPitstop(ExitPitStop message) {
		if(MonoSingleton<SessionHandler>.Instance.SaveGame.ShieldUnlocked && !MonoSingleton<SessionHandler>.Instance.SaveGame.ShieldTutorialShown) {
			tutorialToShow = shieldTutorial;
		} else if(MonoSingleton<SessionHandler>.Instance.SaveGame.BombsUnlocked && !MonoSingleton<SessionHandler>.Instance.SaveGame.BombTutorialShown) {
			tutorialToShow = bombTutorial;
		} else if(MonoSingleton<SessionHandler>.Instance.SaveGame.BezerkUnlocked && !MonoSingleton<SessionHandler>.Instance.SaveGame.BezerkTutorialShown) {
			tutorialToShow = clawTutorial;
		}

		if(tutorialToShow != null) {
			isTutorialPending = true;
			showTutorialCountdown = delayAfterExitPitstop;
		}
	}

	void OpenTutorial() {
		if(tutorialToShow == shieldTutorial) {
            MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.PowerMessages.ShieldActivated>(OnShieldActivated, gameObject);

			int numInInventory = IdentityHandler.Vault.Count(ItemLibrary.Instance.shieldResource.Key);
			// The stock is topped up to 3 only when it holds fewer than 2. For example, with 1
			// item, 3-1 = 2 are given; with 2 or more, nothing is given.
			if(numInInventory < 2) {
            	IdentityHandler.Vault.Give(ItemLibrary.Instance.shieldResource.Key, 3-numInInventory);
			}

			MonoSingleton<SessionHandler>.Instance.SaveGame.ShieldTutorialShown = true;
		}
		if(tutorialToShow == bombTutorial) {
            MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated>(OnBombActivated, gameObject);

			int numInInventory = IdentityHandler.Vault.Count(ItemLibrary.Instance.bombResource.Key);
			if(numInInventory < 2) {
            	IdentityHandler.Vault.Give(ItemLibrary.Instance.bombResource.Key, 3-numInInventory);
			}

			MonoSingleton<SessionHandler>.Instance.SaveGame.BombTutorialShown = true;
		}
		if(tutorialToShow == clawTutorial) {
            MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.PowerMessages.BezerkActivated>(OnClawActivated, gameObject);

			int numInInventory = IdentityHandler.Vault.Count(ItemLibrary.Instance.bezerkResource.Key);
			if(numInInventory < 2) {
            	IdentityHandler.Vault.Give(ItemLibrary.Instance.bezerkResource.Key, 3-numInInventory);				
			}

			MonoSingleton<SessionHandler>.Instance.SaveGame.BezerkTutorialShown = true;
		}

        // Powers are reset before the panel opens, so no running power or cooldown remains when it
        // opens.
        LemmyPowers.Instance.DeactivateAll();
        LemmyPowers.Instance.EndAllCooldowns();
		tutorialToShow.Open();
		isTutorialPending = false;
		// This key must match the one removed in the three activation handlers, or time stays
		// stopped.
		TimeUtils.AddStopTime("SwipeTutorial");
	}
	
	/// <summary>
	/// A spawn or a death cancels any pending tutorial before its countdown ends.
	/// </summary>
	void LemmySpawned(LemmySpawned  message) {
		showTutorialCountdown = 0.0f;
		isTutorialPending = false;
		tutorialToShow = null;
	}

	void LemmyDeath(LemmyDeath message) {
		showTutorialCountdown = 0.0f;
		isTutorialPending = false;
		tutorialToShow = null;
	}
	
	/// <summary>
	/// The countdown runs only while a tutorial is pending. OpenTutorial clears the flag, so each
	/// queued tutorial opens once.
	/// </summary>
	private void Update() {
		if(isTutorialPending) {
			showTutorialCountdown -= Time.deltaTime;
			if(showTutorialCountdown <= 0) {
				OpenTutorial();
			}
		}
	}

	public override void Unity_Serialize() {
		SerializedStateWriter.Instance.WriteUnityEngineObject(shieldTutorial);
		SerializedStateWriter.Instance.WriteUnityEngineObject(bombTutorial);
		SerializedStateWriter.Instance.WriteUnityEngineObject(clawTutorial);
	}

	public override void Unity_Deserialize() {
		shieldTutorial = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimatedPanel;
		bombTutorial = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimatedPanel;
		clawTutorial = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimatedPanel;
	}

	public override void Unity_RemapPPtrs() {
		if(shieldTutorial != null) {
			shieldTutorial = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(shieldTutorial) as AnimatedPanel;
		}
		if(bombTutorial != null) {
			bombTutorial = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(bombTutorial) as AnimatedPanel;
		}
		if(clawTutorial != null) {
			clawTutorial = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(clawTutorial) as AnimatedPanel;
		}
	}
}
