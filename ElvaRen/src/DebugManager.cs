/*
 * Collects named cheat and diagnostic actions, shows them as buttons in a debug panel, and runs
 * them from the panel or from shift+key shortcuts. Start fills debugActions and registers a
 * leaderboard handler. The first Update then appends social-account actions that depend on the
 * current connection state. ToggleDebugPanel opens or closes the panel, pausing time and disabling
 * shooting while it is open, and builds the buttons lazily the first time. Most actions send a
 * MessageSystem message or call another singleton, while the serialization members write and read
 * DebugSprint and UseDebugSprint in a fixed order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.DebugMessages;
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using Lift.Infrastructure;

/// <summary>
/// The singleton instance is obtained through Creator. Update, ToggleDebugPanel, BuildPanel and
/// OnOptionSelected share the action list, the panel handle and the toggle flags.
/// </summary>
public class DebugManager : MonoRSCSingleton<DebugManager, DebugManager.Creator>, IUnitySerializable
{
    public static bool AllowDebugMenu = false;

    #region RSC stuff
    /// <summary>
    /// Gives the singleton base the resource path for this manager. The path is implemented
    /// explicitly on the SingletonCreator interface, so it is not a public member of the struct.
    /// </summary>
    public struct Creator : SingletonCreator
    {
        string SingletonCreator.ResourcePath
        {
            get { return "UI/Debug/RSC_DebugManager"; }
        }
    }
    #endregion

    /// <summary>
    /// Static, and true while the panel is open. ToggleDebugPanel reads it to choose between
    /// opening and closing, then flips it, so setting it anywhere else makes the next toggle take
    /// the wrong branch.
    /// </summary>
    public static bool debugActive;

    /// <summary>
    /// Cached on first use by KillLemmy, DamageLemmy and HealLemmy. Unity treats a destroyed
    /// component as false, so after the target is destroyed the next call searches the scene again.
    /// </summary>
    private LemmyHealthLogic lemmyDamage;
    /// <summary>
    /// Order here is button order in the panel and the order in which shortcuts are checked each
    /// frame. Entries added after BuildPanel has run get no button, but their shortcuts still work.
    /// </summary>
    private List<DebugAction> debugActions = new List<DebugAction>();

    /// <summary>
    /// When true, the five-finger toggle in Update also credits 10000 gold, on closing as well as
    /// on opening.
    /// </summary>
    private bool addGoldOnEnterDebugMode = false;

    private UICachedPanel debugPanel;
    /// <summary>
    /// Set by BuildPanel. The template button is destroyed after cloning, so a second build could
    /// not run; this flag keeps it to the first open.
    /// </summary>
    private bool debugGUIisReady = false;

    /// <summary>
    /// Written and read by Unity_Serialize and Unity_Deserialize, which first replace a null value
    /// with a new SprintData.
    /// </summary>
    public ElvaRen.LevelSections.SprintData DebugSprint;
    public bool UseDebugSprint = false;

    public DebugManager()
    {
    }

    /// <summary>
    /// Runs the singleton base Awake before moving the object under the permanent framework folder.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
    }
    
    void Start()
    {
        // Found by panel name. BuildPanel and ToggleDebugPanel dereference it without a null
        // check, so the panel must exist by the time Start runs.
        debugPanel = UIController.Instance.GetPanel("DebugMenu (CP)");
        // Each DebugAction takes a label, a callback and an optional key. A key fires only while
        // shift is held in Update, which is why BuildPanel appends "shift+" to the label of keyed
        // actions.
        debugActions.Add(new DebugAction("Toggle Build Info", BuildInfoOnOff, KeyCode.Space));
		debugActions.Add(new DebugAction("Flip Quaternion in cam controller", FlipQuaternion));
        debugActions.Add(new DebugAction("Toggle Debug Sprint", ToggleDebugSprint));
        debugActions.Add(new DebugAction("Get More Eyes (points)", GetPoints, KeyCode.P));
        debugActions.Add(new DebugAction("GOD MODE", GodMode, KeyCode.F10));
        debugActions.Add(new DebugAction("KillLemmy", KillLemmy, KeyCode.K));
        debugActions.Add(new DebugAction("DamageLemmy", DamageLemmy, KeyCode.D));
        debugActions.Add(new DebugAction("HealLemmy", HealLemmy, KeyCode.H));
        debugActions.Add(new DebugAction("Unlock All Tiers", UnlockTiers, KeyCode.F9));
        debugActions.Add(new DebugAction("Add10000Gold", Add10000Gold, KeyCode.G));
        debugActions.Add(new DebugAction("Get Egg Lvl1 White", GetEggLvl1));
        debugActions.Add(new DebugAction("Get Egg Lvl2 Blue", GetEggLvl2));
        debugActions.Add(new DebugAction("Get Egg Lvl3 Green", GetEggLvl3));
        debugActions.Add(new DebugAction("Get Egg Lvl4 Purple", GetEggLvl4));
        debugActions.Add(new DebugAction("Get Egg Lvl5 Red", GetEggLvl5));
        debugActions.Add(new DebugAction("Get Egg Lvl6 Gold", GetEggLvl6));
        debugActions.Add(new DebugAction("Get Egg Lvl7 Black", GetEggLvl7));
        debugActions.Add(new DebugAction("Get Hammer Lvl1 White", GetHammerLvl1));
        debugActions.Add(new DebugAction("Get Hammer Lvl2 Blue", GetHammerLvl2));
        debugActions.Add(new DebugAction("Get Hammer Lvl3 Green", GetHammerLvl3));
        debugActions.Add(new DebugAction("Get Hammer Lvl4 Purple", GetHammerLvl4));
        debugActions.Add(new DebugAction("Get Hammer Lvl5 Red", GetHammerLvl5));
        debugActions.Add(new DebugAction("Get Hammer Lvl6 Gold", GetHammerLvl6));
        debugActions.Add(new DebugAction("Get Hammer Lvl7 Black", GetHammerLvl7));
        debugActions.Add(new DebugAction("Bomb", Bomb, KeyCode.Alpha1));
        debugActions.Add(new DebugAction("Shield", Shield, KeyCode.Alpha2));
        debugActions.Add(new DebugAction("Bezerk", Bezerk, KeyCode.Alpha3));
        debugActions.Add(new DebugAction("ToggleSlowmo", ToggleSlowmo, KeyCode.S));
        debugActions.Add(new DebugAction("MoveToNextPitstop", MoveToNextPitstop, KeyCode.W));
        debugActions.Add(new DebugAction("Facebook log out", LogOffFacebook));
        debugActions.Add(new DebugAction("Complete Challenge", CompleteGlobalChallenge));
        debugActions.Add(new DebugAction("ResetProfile", ResetProfile));
        debugActions.Add(new DebugAction("8K-ish", Resolution8K));
        debugActions.Add(new DebugAction("4K-ish", Resolution4K, KeyCode.Plus));
        debugActions.Add(new DebugAction("1080p", Resolution1080p, KeyCode.Alpha0));
        debugActions.Add(new DebugAction("768p", Resolution768p, KeyCode.Alpha9));
        debugActions.Add(new DebugAction("576p", Resolution576p, KeyCode.Alpha8));
        debugActions.Add(new DebugAction("360p", Resolution360p, KeyCode.Alpha7));
        debugActions.Add(new DebugAction("270p", Resolution270p, KeyCode.Alpha6));
        debugActions.Add(new DebugAction("92p", Resolution92, KeyCode.Alpha5));
        debugActions.Add(new DebugAction("Native", ResolutionNative, KeyCode.Alpha4));
        debugActions.Add(new DebugAction("LowQuality", LowQuality));
        debugActions.Add(new DebugAction("MediumQuality", MediumQuality));
        debugActions.Add(new DebugAction("HighQuality", HighQuality));
        debugActions.Add(new DebugAction("ToggleInputRadiusCircles", ToggleInputRadiusCircles));

        // Subscribes LeaderbaordReceived to leaderboard replies, including the ones requested by
        // ShowLeaderboard.
        MessageSystem.Register<ReceivedLeaderboard>(LeaderbaordReceived);
    }

    private void UnlockTiers()
    {
        // Writes the tier straight into the save game without calling Save, unlike ResetGold and
        // ResetLeaderboard.
        SessionHandler.Instance.SaveGame.HighestTierReached = 15;
    }

    private void FlipQuaternion()
    {
        PathFollowCameraController.FlipQuaternion = !PathFollowCameraController.FlipQuaternion;
    }

    private void ToggleInputRadiusCircles()
    {
        // Flips a persisted preference. The default false is used when the key was never written,
        // so the first call stores true.
        PlayerPrefsX.SetBool("DrawInputTargetHitRect", !PlayerPrefsX.GetBool("DrawInputTargetHitRect", false));
    }

    /// <summary>
    /// Static entry point that lets other code add actions through Instance. An action added after
    /// the panel was first built gets a shortcut but no button.
    /// </summary>
    public static void AddDebugAction(DebugAction debugAction)
    {
        Instance.debugActions.Add(debugAction);
    }

    /// <summary>
    /// Clones the template button once per action under the table, names each clone and its label
    /// after the action, then destroys the template and lays out the table. The label's name is
    /// what OnOptionSelected later matches against the action list.
    /// </summary>
    private void BuildPanel()
    {
        GameObject debugCachedPanel = this.debugPanel.gameObject;
        UITable debugOptionsTable = debugCachedPanel.GetComponentInChildren<UITable>();
        UIButton debugButton = debugOptionsTable.gameObject.GetComponentInChildren<UIButton>();
        // The close button is found by tag, and its click handler is subscribed only here. Because
        // BuildPanel runs once, the handler is never added twice.
        UIButtonDelegate closeButton = GameObject.FindGameObjectWithTag("BTN_CloseDebug").GetComponent<UIButtonDelegate>();
        closeButton.onClick += CloseDebug;

        for (int i = 0; i < debugActions.Count; i++)
        {
            // Clones are taken from the template while it still exists; it is only destroyed after
            // the loop.
            GameObject btn = (GameObject)Instantiate(debugButton.gameObject);

            // Reparenting first and then copying the local position, rotation and scale makes each
            // clone sit as the template did before the table repositions it.
            btn.transform.parent = debugOptionsTable.transform;
            btn.transform.localPosition = debugButton.transform.localPosition;
            btn.transform.localRotation = debugButton.transform.localRotation;
            btn.transform.localScale = debugButton.transform.localScale;
            btn.name = debugActions[i].name;

            UILabel lbl = btn.GetComponentInChildren<UILabel>();

            // The label's name, not its displayed text, is the lookup key, because the text may
            // carry a shortcut suffix.
            lbl.name = debugActions[i].name;
            if (debugActions[i].shortcut != KeyCode.None)
            {
                // For example, the Bomb action shows "Bomb shift+Alpha1".
                lbl.text = debugActions[i].name + " shift+" + debugActions[i].shortcut;
            }
            else
            {
                lbl.text = debugActions[i].name;
            }

            // Each clone gets its own UIButtonDelegate that routes clicks to OnOptionSelected.
            UIButtonDelegate debugButtonDelegate = btn.AddComponent<UIButtonDelegate>();
            debugButtonDelegate.onClick += OnOptionSelected;
        }

        // Removes the template so it does not appear as an extra entry in the table.
        UnityEngine.Object.Destroy(debugButton.gameObject);

        // Lays out the newly added children of the table.
        debugOptionsTable.Reposition();

        debugGUIisReady = true;
    }

    void CloseDebug(UIButtonDelegate closeBtn)
    {
        ToggleDebugPanel();
    }

    /// <summary>
    /// Reads the clicked button's label name and runs every action whose name equals it, so actions
    /// sharing a name all fire from one click.
    /// </summary>
    void OnOptionSelected(UIButtonDelegate selectedBtn)
    {
        UILabel lbl = selectedBtn.GetComponentInChildren<UILabel>();

        for (int i = 0; i < debugActions.Count; i++)
        {
            if (lbl.name == debugActions[i].name)
            {
                debugActions[i].action();
            }
        }
    }

    /// <summary>
    /// Opening adds a stop-time entry and disables shooting, both under the key "DebugMenu";
    /// closing removes them under the same key. Both halves must keep the same key or time and
    /// input stay blocked after the panel closes.
    /// </summary>
    private void ToggleDebugPanel()
    {
        if (debugActive)
        {
            debugPanel.Close();
            TimeUtils.RemoveStopTime("DebugMenu");
            MessageSystem.Send<EnableShootingInput>(new EnableShootingInput("DebugMenu"));
        }
        else
        {
            debugPanel.Open();
            TimeUtils.AddStopTime("DebugMenu");
            MessageSystem.Send<DisableShootingInput>(new DisableShootingInput("DebugMenu"));

            // Buttons are built on the first open only, after the panel is already open.
            if (!debugGUIisReady)
            {
                BuildPanel();
            }
        }

        // Flipped after either branch, so debugActive describes the state just entered.
        debugActive = !debugActive;
    }

    private int slomoIndex = 0;
    /// <summary>
    /// Index 0 is normal speed. Successive presses go 0.5, 0.1, 0.01, and the next press wraps back
    /// to 1.
    /// </summary>
    private float[] slowMoSettings = new float[] { 1, 0.5f, 0.1f, 0.01f };

    private bool lightsOn = true;

    private Light[] lights;

    /// <summary>
    /// Latch for the five-finger gesture, so one touch-down toggles the panel only once.
    /// </summary>
    bool touchToggle = false;

    /// <summary>
    /// Makes the social-account block in Update run exactly once, on the first Update after Start.
    /// </summary>
    bool addedFacebookAction = false;

    void Update()
    {
        // Skips all input handling while a debug comment is being typed, so typed letters do not
        // trigger shortcuts or Escape.
        if (DebugCommentSystem.isWritingComment)
        {
            return;
        }

        // Shortcuts need either shift key held. Every action is checked each frame, so two actions
        // sharing a key both run in list order.
        if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
        {
            for (int i = 0; i < debugActions.Count; i++)
            {
                if (Input.GetKeyDown(debugActions[i].shortcut))
                {
                    debugActions[i].action();
                }
            }
        }

        // Escape toggles the panel whether or not shift is held.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ToggleDebugPanel();
        }

        // Five simultaneous touches toggle the panel once. The latch is set so the same touch does
        // not toggle again on the next frame.
        if (Input.touchCount == 5 && !touchToggle)
        {
            ToggleDebugPanel();
            touchToggle = true;

            if(addGoldOnEnterDebugMode)
            Add10000Gold();
        }

        // The latch clears only when every finger is lifted; going from five touches to four does
        // not rearm it.
        if (touchToggle && Input.touchCount == 0)
        {
            touchToggle = false;
        }

        // Chooses the social-account actions once, based on whether Facebook is connected at that
        // moment, and never re-checks. If Escape builds the panel earlier in this same frame,
        // these actions get no buttons.
        if (!addedFacebookAction)
        {
            addedFacebookAction = true;
            if (IdentityHandler.Instance.IsConnectedTo(SocialAccount.Facebook))
            {
                debugActions.Add(new DebugAction("Post score", PostToLeaderboard));
                debugActions.Add(new DebugAction("Show Leaderboard", ShowLeaderboard));
                debugActions.Add(new DebugAction("Log out of Facebook", LogOffFacebook));
            }
            else
            {
                debugActions.Add(new DebugAction("Connect to Facebook", ConnectToFacebook));
            }
        }
    }

    /// <summary>
    /// Each egg and hammer action sends an award message carrying an item id string, from level 1
    /// to level 7.
    /// </summary>
    void GetEggLvl1()
    {
        MessageSystem.Send<AwardEgg>(new AwardEgg("Egg_Lvl1"));
    }

    void GetEggLvl2()
    {
        MessageSystem.Send<AwardEgg>(new AwardEgg("Egg_Lvl2"));
    }

    void GetEggLvl3()
    {
        MessageSystem.Send<AwardEgg>(new AwardEgg("Egg_Lvl3"));
    }

    void GetEggLvl4()
    {
        MessageSystem.Send<AwardEgg>(new AwardEgg("Egg_Lvl4"));
    }

    void GetEggLvl5()
    {
        MessageSystem.Send<AwardEgg>(new AwardEgg("Egg_Lvl5"));
    }

    void GetEggLvl6()
    {
        MessageSystem.Send<AwardEgg>(new AwardEgg("Egg_Lvl6"));
    }

    void GetEggLvl7()
    {
        MessageSystem.Send<AwardEgg>(new AwardEgg("Egg_Lvl7"));
    }

    void GetHammerLvl1()
    {
        MessageSystem.Send<AwardHammer>(new AwardHammer("Hammer_Lvl1"));
    }

    void GetHammerLvl2()
    {
        MessageSystem.Send<AwardHammer>(new AwardHammer("Hammer_Lvl2"));
    }

    void GetHammerLvl3()
    {
        MessageSystem.Send<AwardHammer>(new AwardHammer("Hammer_Lvl3"));
    }

    void GetHammerLvl4()
    {
        MessageSystem.Send<AwardHammer>(new AwardHammer("Hammer_Lvl4"));
    }

    void GetHammerLvl5()
    {
        MessageSystem.Send<AwardHammer>(new AwardHammer("Hammer_Lvl5"));
    }

    void GetHammerLvl6()
    {
        MessageSystem.Send<AwardHammer>(new AwardHammer("Hammer_Lvl6"));
    }

    void GetHammerLvl7()
    {
        MessageSystem.Send<AwardHammer>(new AwardHammer("Hammer_Lvl7"));
    }

    private void GetPoints()
    {
        // Awards 7 eyes per call.
        MessageSystem.Send<AwardEyes>(new AwardEyes(7));
    }

    #region debug functions
    private void ToggleSlowmo()
    {
        // Advances the index cyclically. With 4 settings, index 3 plus 1 gives 4 % 4 = 0, which is
        // back to 1.
        slomoIndex = (slomoIndex + 1) % slowMoSettings.Length;
        // At 1 the modifier is removed instead of multiplying by 1, so normal speed leaves no
        // entry behind.
        if (slowMoSettings[slomoIndex] == 1)
        {
            TimeUtils.RemoveTimeScaleMod("DebugSlowMo");
        }
        else
        {
            // Multiplies the time scale under the key "DebugSlowMo". Adding under the same key at
            // each step is assumed to replace the previous factor rather than compound it.
            TimeUtils.AddTimeScaleMod("DebugSlowMo", slowMoSettings[slomoIndex], TimeScaleMod.ApplyMode.Multiply);
        }
    }

    private void MoveToNextPitstop()
    {
        MessageSystem.Send(new SkipToNextPitstop());
    }

    private void KillLemmy()
    {
        // Searches the scene only when the cache is empty or destroyed.
        if (!lemmyDamage)
        {
            lemmyDamage = FindObjectOfType(typeof(LemmyHealthLogic)) as LemmyHealthLogic;
        }
        if (lemmyDamage)
        {
            // Sends MaxHealth separate hits, each with a direction opposite the camera's forward.
            // For example, a MaxHealth of 3 gives three TakeDamage calls.
            for (int i = 0; i < lemmyDamage.MaxHealth; i++)
            {
                lemmyDamage.TakeDamage(new DamageData(gameObject, -MainCamera.Instance.transform.forward));
            }
        }
    }

    private void DamageLemmy()
    {
        if (!lemmyDamage)
        {
            lemmyDamage = FindObjectOfType(typeof(LemmyHealthLogic)) as LemmyHealthLogic;
        }
        if (lemmyDamage)
        {
            // Applies one hit, built the same way as each hit in KillLemmy.
            lemmyDamage.TakeDamage(new DamageData(gameObject, -MainCamera.Instance.transform.forward));
        }
    }

    private void HealLemmy()
    {
        if (!lemmyDamage)
        {
            lemmyDamage = FindObjectOfType(typeof(LemmyHealthLogic)) as LemmyHealthLogic;
        }
        if (lemmyDamage)
        {
            // Heals by 0.3 per call.
            lemmyDamage.Heal(0.3f);
        }
    }

    private void RestartLevel()
    {
        // Restarts at the current sprint tier.
        Core.RestartLevel(SprintTier.CurrentTier);
    }

    private void NextLevel()
    {
    }

    private void CycleCamAngle()
    {
        MessageSystem.Send<CycleCamAngle>(new CycleCamAngle());
    }

    private void FinishLevel()
    {
        MessageSystem.Send<StartFinishLevelSequence>(new StartFinishLevelSequence());
    }

    void Resolution8K()
    {
        // Each preset passes a target size for the slimmest screen dimension. The 270 and 92
        // presets also pass true as a second argument.
        AspectAndResolutionHandler.SetResolutionFromSlimmest(4320);
    }

    void Resolution4K()
    {
        AspectAndResolutionHandler.SetResolutionFromSlimmest(2160);
    }

    void ResolutionNative()
    {
        // Uses the current Screen.height. After a different preset has been applied, this is that
        // preset's height rather than the device's.
        AspectAndResolutionHandler.SetResolutionFromSlimmest(Screen.height);
    }

    void Resolution1080p()
    {
        AspectAndResolutionHandler.SetResolutionFromSlimmest(1080);
    }

    void Resolution768p()
    {
        AspectAndResolutionHandler.SetResolutionFromSlimmest(768);
    }

    void Resolution720p()
    {
        AspectAndResolutionHandler.SetResolutionFromSlimmest(720);
    }

    void Resolution576p()
    {
        AspectAndResolutionHandler.SetResolutionFromSlimmest(576);
    }

    void Resolution360p()
    {
        AspectAndResolutionHandler.SetResolutionFromSlimmest(360);
    }

    void Resolution270p()
    {
        AspectAndResolutionHandler.SetResolutionFromSlimmest(270, true);
    }

    void Resolution92()
    {
        AspectAndResolutionHandler.SetResolutionFromSlimmest(92, true);
    }

    void Resolution50()
    {
        AspectAndResolutionHandler.SetResolutionFromSlimmest(50);
    }

    void LowQuality()
    {
        // Indices 0, 1 and 2 follow the order of the project's quality levels.
        QualitySettings.SetQualityLevel(0);
    }

    void MediumQuality()
    {
        QualitySettings.SetQualityLevel(1);
    }

    void HighQuality()
    {
        QualitySettings.SetQualityLevel(2);
    }

    void ToggleFog()
    {
        RenderSettings.fog = !RenderSettings.fog;
    }

    void ToggleAllLights()
    {
        // Searches for lights on every call, so lights spawned since the last call are included.
        // Every light found is set to the same new state whatever it was before.
        lights = (Light[])FindObjectsOfType(typeof(Light));
        // lightsOn starts true, so the first call turns all lights off.
        lightsOn = !lightsOn;

        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].enabled = lightsOn;
        }
    }

    void Add100Gold()
    {
        // Credits under the source label "Debug".
        IdentityHandler.Vault.Credit("Debug", 100);
    }

    void Add10000Gold()
    {
		IdentityHandler.Vault.Credit("Debug", 10000);
    }

    void ResetGold()
    {
        // Debits the whole current balance, cast to uint, then saves so the zero balance persists.
        IdentityHandler.Vault.Debit("Debug reset", (uint)IdentityHandler.Vault.Coins);
		SessionHandler.Instance.Save();
    }

	void ResetLeaderboard()
	{
		// Zeroes the stored highscore and saves. PostToLeaderboard reads this same value.
		SessionHandler.Instance.SaveGame.Highscore = 0;
		SessionHandler.Instance.Save();
	}

    void SimplifyAllMaterials()
    {
        // Loads the replacement material from Resources.
        Material mat = (Material)Resources.Load("Debug/SimpleDebugMaterial", typeof(Material));
        Renderer[] renderers = (Renderer[])FindObjectsOfType(typeof(Renderer));
        for (int i = 0; i < renderers.Length; i++)
        {
            // Clears each renderer's material array before assigning the single shared material,
            // so renderers with several materials are left with one.
            Material[] newMats = new Material[0];
            renderers[i].sharedMaterials = newMats;
            renderers[i].sharedMaterial = mat;
        }
    }

    void Bomb()
    {
        // Bomb, Bezerk and Shield trigger the matching power on the powers singleton.
        LemmyPowers.Instance.ActivateBomb();
    }

    void Bezerk()
    {
        LemmyPowers.Instance.ActivateBezerk();
    }

    void Shield()
    {
        LemmyPowers.Instance.ActivateShield();
    }
    #endregion

#region Facebook debug stuff
    private void ConnectToFacebook()
    {
        // Sends connect and log-off requests for the Facebook account as messages rather than
        // calling the identity handler directly.
        MessageSystem.Send(new Connect(SocialAccount.Facebook));
    }

    private void LogOffFacebook()
    {
        MessageSystem.Send(new LogOff(SocialAccount.Facebook));
    }

    private void ShowLeaderboard()
    {
        MessageSystem.Send<LoadLeaderboard>(new LoadLeaderboard());
    }

    void LeaderbaordReceived(ReceivedLeaderboard message)
    {
        foreach (LeaderboardRow row in message.Rows)
        {
        }
    }

    private void PostToLeaderboard()
    {
        // Posts the same saved highscore twice, once for Campaign and once for EndlessRunner.
        MessageSystem.Send<PostHighscore>(new PostHighscore(SessionHandler.Instance.SaveGame.Highscore, GameMode.Campaign));
        MessageSystem.Send<PostHighscore>(new PostHighscore(SessionHandler.Instance.SaveGame.Highscore, GameMode.EndlessRunner));
    }
#endregion

#region challenge stuff cheats
    void GodMode()
    {
        MessageSystem.Send<EnableGodMode>(new EnableGodMode());
    }

    void CompleteGlobalChallenge()
    {
        // Does nothing when no challenge is active. Otherwise SendMessage invokes
        // ChallengeCompleted on the challenge's game object by method name.
        if (ChallengeHandler.Instance.ActiveChallenge != null)
        {
            ChallengeHandler.Instance.ActiveChallenge.SendMessage("ChallengeCompleted");
        }
    }

    void SaveToCloud()
    {
        SessionHandler.Instance.Save();
    }
#endregion

    void ResetProfile()
    {
        // Clears the profile and saves the cleared state, unloads the user profile, deletes the
        // local login config and resets identity. The restart flow runs last, so it begins from
        // the cleared state.
        SessionHandler.Instance.ResetProfile();
        SessionHandler.Instance.Save();
        InfrastructureManager.Instance.UserProfile.UnLoad();
        Login.DeleteLocalConfig();
        IdentityHandler.Instance.Reset();

        TransitionManagerGlobal.StartRestartFlow();
    }

    void BuildInfoOnOff()
    {
        // Opens when the panel is closed or still closing, so pressing during a close animation
        // reopens it.
        if (DebugCommentButton.buildInfoPanelStatic.IsClosed || DebugCommentButton.buildInfoPanelStatic.IsClosing)
        {
            DebugCommentButton.buildInfoPanelStatic.Open();
        }
        else
        {
            DebugCommentButton.buildInfoPanelStatic.Close();
        }
    }

    private void ToggleDebugSprint()
    {
        // Only flips the flag. DebugSprint and UseDebugSprint are public for other code to read.
        UseDebugSprint = !UseDebugSprint;
    }

    public override void Unity_Serialize()
    {
        // Writes the sprint data, then the flag, then aligns. Unity_Deserialize reads in exactly
        // this order, so any change here must be mirrored there.
        if (DebugSprint == null) DebugSprint = new ElvaRen.LevelSections.SprintData();
        DebugSprint.Unity_Serialize();
        SerializedStateWriter.Instance.WriteBoolean(UseDebugSprint);
        SerializedStateWriter.Instance.Align();
    }

    public override void Unity_Deserialize()
    {
        if (DebugSprint == null) DebugSprint = new ElvaRen.LevelSections.SprintData();
        DebugSprint.Unity_Deserialize();
        // Reads back the flag after the sprint data, matching the order in which Unity_Serialize
        // wrote it.
        UseDebugSprint = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
    }

    public override void Unity_RemapPPtrs()
    {
        // Remaps only when sprint data exists and, unlike the serialize pair, never creates it.
        if (DebugSprint != null) DebugSprint.Unity_RemapPPtrs();
    }

    /// <summary>
    /// Constructor that takes a pointer-sized value and hands it to the base constructor.
    /// </summary>
    protected internal DebugManager(System.UIntPtr dummy) : base(dummy)
    {
    }
    /// <summary>
    /// Static accessors that take the instance as object. They throw InvalidCastException for any
    /// other type.
    /// </summary>
    public static bool GetUseDebugSprint(object instance)
    {
        return ((DebugManager)instance).UseDebugSprint;
    }

    public static void SetUseDebugSprint(object instance, bool value)
    {
        ((DebugManager)instance).UseDebugSprint = value;
    }

    /// <summary>
    /// Each Invoke method turns the instance handle into the object through GCHandledObjects, calls
    /// one member, and returns -1. Methods without parameters ignore args.
    /// </summary>
    public static unsafe long InvokeToggleDebugSprint(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ToggleDebugSprint();
        return -1;
    }

    public static unsafe long InvokeAdd10000Gold(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Add10000Gold();
        return -1;
    }

    public static unsafe long InvokeAdd100Gold(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Add100Gold();
        return -1;
    }

    public static unsafe long InvokeAddDebugAction(long instance, long* args)
    {
        // Reads the argument handle from the first slot of args. The instance handle is ignored
        // because AddDebugAction is static.
        DebugManager.AddDebugAction((DebugAction)(WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
        return -1;
    }

    /// <summary>
    /// Calling Awake here again runs the base Awake and the folder move.
    /// </summary>
    public static unsafe long InvokeAwake(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Awake();
        return -1;
    }

    public static unsafe long InvokeBezerk(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Bezerk();
        return -1;
    }

    public static unsafe long InvokeBomb(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Bomb();
        return -1;
    }

    public static unsafe long InvokeBuildInfoOnOff(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).BuildInfoOnOff();
        return -1;
    }

    public static unsafe long InvokeBuildPanel(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).BuildPanel();
        return -1;
    }

    public static unsafe long InvokeCloseDebug(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).CloseDebug((UIButtonDelegate)(WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
        return -1;
    }

    public static unsafe long InvokeCompleteGlobalChallenge(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).CompleteGlobalChallenge();
        return -1;
    }

    public static unsafe long InvokeConnectToFacebook(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ConnectToFacebook();
        return -1;
    }

    public static unsafe long InvokeCycleCamAngle(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).CycleCamAngle();
        return -1;
    }

    public static unsafe long InvokeDamageLemmy(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).DamageLemmy();
        return -1;
    }

    public static unsafe long InvokeFinishLevel(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).FinishLevel();
        return -1;
    }

    public static unsafe long InvokeFlipQuaternion(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).FlipQuaternion();
        return -1;
    }

    public static unsafe long InvokeGetEggLvl1(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetEggLvl1();
        return -1;
    }

    public static unsafe long InvokeGetEggLvl2(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetEggLvl2();
        return -1;
    }

    public static unsafe long InvokeGetEggLvl3(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetEggLvl3();
        return -1;
    }

    public static unsafe long InvokeGetEggLvl4(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetEggLvl4();
        return -1;
    }

    public static unsafe long InvokeGetEggLvl5(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetEggLvl5();
        return -1;
    }

    public static unsafe long InvokeGetEggLvl6(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetEggLvl6();
        return -1;
    }

    public static unsafe long InvokeGetEggLvl7(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetEggLvl7();
        return -1;
    }

    public static unsafe long InvokeGetHammerLvl1(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetHammerLvl1();
        return -1;
    }

    public static unsafe long InvokeGetHammerLvl2(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetHammerLvl2();
        return -1;
    }

    public static unsafe long InvokeGetHammerLvl3(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetHammerLvl3();
        return -1;
    }

    public static unsafe long InvokeGetHammerLvl4(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetHammerLvl4();
        return -1;
    }

    public static unsafe long InvokeGetHammerLvl5(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetHammerLvl5();
        return -1;
    }

    public static unsafe long InvokeGetHammerLvl6(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetHammerLvl6();
        return -1;
    }

    public static unsafe long InvokeGetHammerLvl7(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetHammerLvl7();
        return -1;
    }

    public static unsafe long InvokeGetPoints(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GetPoints();
        return -1;
    }

    public static unsafe long InvokeGodMode(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).GodMode();
        return -1;
    }

    public static unsafe long InvokeHealLemmy(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).HealLemmy();
        return -1;
    }

    public static unsafe long InvokeHighQuality(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).HighQuality();
        return -1;
    }

    public static unsafe long InvokeKillLemmy(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).KillLemmy();
        return -1;
    }

    public static unsafe long InvokeLeaderbaordReceived(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).LeaderbaordReceived((ReceivedLeaderboard)(WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
        return -1;
    }

    public static unsafe long InvokeLogOffFacebook(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).LogOffFacebook();
        return -1;
    }

    public static unsafe long InvokeLowQuality(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).LowQuality();
        return -1;
    }

    public static unsafe long InvokeMediumQuality(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).MediumQuality();
        return -1;
    }

    public static unsafe long InvokeMoveToNextPitstop(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).MoveToNextPitstop();
        return -1;
    }

    public static unsafe long InvokeNextLevel(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).NextLevel();
        return -1;
    }

    public static unsafe long InvokeOnOptionSelected(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnOptionSelected((UIButtonDelegate)(WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
        return -1;
    }

    public static unsafe long InvokePostToLeaderboard(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).PostToLeaderboard();
        return -1;
    }

    public static unsafe long InvokeResetGold(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ResetGold();
        return -1;
    }

    public static unsafe long InvokeResetLeaderboard(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ResetLeaderboard();
        return -1;
    }

    public static unsafe long InvokeResetProfile(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ResetProfile();
        return -1;
    }

    public static unsafe long InvokeResolution1080p(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution1080p();
        return -1;
    }

    public static unsafe long InvokeResolution270p(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution270p();
        return -1;
    }

    public static unsafe long InvokeResolution360p(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution360p();
        return -1;
    }

    public static unsafe long InvokeResolution4K(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution4K();
        return -1;
    }

    public static unsafe long InvokeResolution50(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution50();
        return -1;
    }

    public static unsafe long InvokeResolution576p(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution576p();
        return -1;
    }

    public static unsafe long InvokeResolution720p(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution720p();
        return -1;
    }

    public static unsafe long InvokeResolution768p(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution768p();
        return -1;
    }

    public static unsafe long InvokeResolution8K(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution8K();
        return -1;
    }

    public static unsafe long InvokeResolution92(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Resolution92();
        return -1;
    }

    public static unsafe long InvokeResolutionNative(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ResolutionNative();
        return -1;
    }

    public static unsafe long InvokeRestartLevel(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).RestartLevel();
        return -1;
    }

    public static unsafe long InvokeSaveToCloud(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).SaveToCloud();
        return -1;
    }

    public static unsafe long InvokeShield(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Shield();
        return -1;
    }

    public static unsafe long InvokeShowLeaderboard(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ShowLeaderboard();
        return -1;
    }

    public static unsafe long InvokeSimplifyAllMaterials(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).SimplifyAllMaterials();
        return -1;
    }

    public static unsafe long InvokeStart(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Start();
        return -1;
    }

    public static unsafe long InvokeToggleAllLights(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ToggleAllLights();
        return -1;
    }

    public static unsafe long InvokeToggleDebugPanel(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ToggleDebugPanel();
        return -1;
    }

    public static unsafe long InvokeToggleFog(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ToggleFog();
        return -1;
    }

    public static unsafe long InvokeToggleInputRadiusCircles(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ToggleInputRadiusCircles();
        return -1;
    }

    public static unsafe long InvokeToggleSlowmo(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ToggleSlowmo();
        return -1;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();
        return -1;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();
        return -1;
    }

    public static unsafe long InvokeUnlockTiers(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).UnlockTiers();
        return -1;
    }

    public static unsafe long InvokeUpdate(long instance, long* args)
    {
        ((DebugManager)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Update();
        return -1;
    }
}
