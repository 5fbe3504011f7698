/*
 * Shows a queue of pre-pitstop notices one at a time inside a speech bubble: tutorial text,
 * completed and new challenges, completed and new sprint tiers, tier rewards and an endless-mode
 * note. A start method fills the list and opens the bubble. When the bubble finishes opening, the
 * first entry is popped and opens its own panel. Update times that panel and closes it after
 * _messageDuration or after input asks to skip; the close-end handler then pops the next entry.
 * When nothing is left, the bubble closes, the input and challenge registrations are dropped and
 * the stored callback runs; reset messages clear the list.
 */
using UnityEngine;
using ElvaRen.Framework;
using System.Collections.Generic;
using ElvaRen.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.InGameInfo;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Messages.Tentacles2Touch.SprintFlow;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Framework.Localization;

public partial class PrePitstopInfoQueue : MonoBehaviour
{
    /// <summary>
    /// Host bubble for every message; Start hooks its OpenEndEvent to PopFromQueue, so the first
    /// entry appears only after the bubble has finished opening.
    /// </summary>
    [SerializeField]
    protected AnimatedPanel _speechBubblePanel;

    [SerializeField]
    protected AnimatedPanel _challengeCompletedPanel;
    [SerializeField]
    protected ChallengeWidget _challengeCompletedWidget;
    /// <summary>
    /// Each shopkeeper-state string is sent in a ChangeShopKeeperState message when its panel
    /// opens; generic messages reuse _newChallengeShopkeeperState.
    /// </summary>
    [SerializeField]
    protected string _challengeCompletedShopkeeperState = "challengeComplete";
    [SerializeField]
    protected AnimatedPanel _newChallengePanel;
    [SerializeField]
    protected ChallengeWidget _newChallengeWidget;
    [SerializeField]
    protected string _newChallengeShopkeeperState = "newChallenge";

    [SerializeField]
    protected AnimatedPanel _tierCompletedPanel;
    [SerializeField]
    protected SprintTierWidget _tierCompletedWidget;
    [SerializeField]
    protected string _tierCompletedShopkeeperState = "tierComplete";
    [SerializeField]
    protected AnimatedPanel _newTierPanel;
    [SerializeField]
    protected SprintTierWidget _newTierWidget;
    [SerializeField]
    protected string _newTierShopkeeperState = "newTier";

    [SerializeField]
    protected AnimatedPanel _treasurePanel;
    [SerializeField]
    protected RewardWidget _tierRewardWidget;

    [SerializeField]
    protected AnimatedPanel _endlessPanel;
    [SerializeField]
    protected string _endlessShopkeeperState = "endless";

    [SerializeField]
    protected AnimatedPanel _genericMessagePanel;
    [SerializeField]
    protected GenericMessageWidget _genericMessageWidget;

    /// <summary>
    /// Seconds a panel stays up before Update closes it, counted with the time-scale-independent
    /// delta.
    /// </summary>
    [SerializeField]
    protected float _messageDuration;
    /// <summary>
    /// Panel now on screen, or null when none is; PopFromQueue only advances to a new entry while
    /// this is null.
    /// </summary>
    private AnimatedPanel _currentMessagePanel;
	/// <summary>
	/// Elapsed seconds for the current panel; -1 stops the timer so Update does not close the same
	/// panel twice while its close animation runs.
	/// </summary>
	private float _currentMessageTime;
    /// <summary>
    /// Set by input; lets Update close the current panel before _messageDuration runs out.
    /// </summary>
    private bool _skipWhenReady;

    /// <summary>
    /// Marker base for queue entries; PopFromQueue picks the panel by the entry's runtime type.
    /// </summary>
    private abstract class IPrePitstopInfo { }

    private class NewChallengeInfo : IPrePitstopInfo
    {
        public readonly BaseChallenge challenge;

        public NewChallengeInfo(BaseChallenge challenge)
        {
            this.challenge = challenge;
        }
    }
    private class CompletedChallengeInfo : IPrePitstopInfo
    {
        public readonly BaseChallenge challenge;

        public CompletedChallengeInfo(BaseChallenge challenge)
        {
            this.challenge = challenge;
        }

    }
    private class NewTierInfo : IPrePitstopInfo
    {
        public readonly SprintTier tier;

        public NewTierInfo(SprintTier tier)
        {
            this.tier = tier;
        }
    }
    private class CompletedTierInfo : IPrePitstopInfo
    {
        public readonly SprintTier tier;

        public CompletedTierInfo(SprintTier tier)
        {
            this.tier = tier;
        }
    }

    /// <summary>
    /// Kept apart from CompletedTierInfo so the treasure panel gets its own slot in the order; it
    /// is queued only on the first time a tier is reached.
    /// </summary>
    private class CompletedTierReward : IPrePitstopInfo
    {
        public readonly SprintTier tier;

        public CompletedTierReward(SprintTier tier)
        {
            this.tier = tier;
        }
    }

    private class EndlessModeInfo : IPrePitstopInfo
    {
        public EndlessModeInfo()
        {
        }
    }

    private class GenericMessage : IPrePitstopInfo
    {
        public readonly LocalizedString message;

        public GenericMessage(LocalizedString message)
        {
            this.message = message;
        }
    }

    /// <summary>
    /// First-in first-out: QueueMessage appends and PopFromQueue removes index 0.
    /// </summary>
    private readonly List<IPrePitstopInfo> _infoQueue = new List<IPrePitstopInfo>();

    /// <summary>
    /// Run once the queue is empty; Reset nulls it so an abandoned flow does not report completion.
    /// </summary>
    private System.Action messagesDoneCallback;

    /// <summary>
    /// Assigned in Start, so it points at the last instance that started.
    /// </summary>
    public static PrePitstopInfoQueue instance;


    // Use this for initialization
    private void Start()
    {
        instance = this;
        _speechBubblePanel.OpenEndEvent += this.PopFromQueue;
        _speechBubblePanel.CloseImmidiate();

        _challengeCompletedPanel.CloseImmidiate();
        _newChallengePanel.CloseImmidiate();
        _tierCompletedPanel.CloseImmidiate();
        _newTierPanel.CloseImmidiate();
        _treasurePanel.CloseImmidiate();
        _endlessPanel.CloseImmidiate();
        _genericMessagePanel.CloseImmidiate();

        MessageSystem.Register<LemmySpawned>(OnLemmySpawned);
        MessageSystem.Register<ResetSprintFlow>(OnReset);
    }

    private void OnReset(ResetSprintFlow message)
    {
        Reset();
    }

    private void OnLemmySpawned(LemmySpawned message)
    {
        Reset();
    }


    /// <summary>
    /// Always drops pending entries, but tears down a shown panel only if one exists; the
    /// PopFromQueue call at the end then takes its empty branch, closing the bubble and
    /// unregistering input without a callback.
    /// </summary>
    private void Reset()
    {

        _infoQueue.Clear();

        if (_currentMessagePanel != null)
        {
            // The -1 halts Update's timer and removing the close handler stops a late close from
            // popping another entry.
            _currentMessageTime = -1;
            _currentMessagePanel.CloseEndEvent -= OnCloseMessageEnd;
            _currentMessagePanel.CloseImmidiate();
            _currentMessagePanel = null;
            // Cleared before PopFromQueue, which would otherwise invoke it on the now empty list.
            messagesDoneCallback = null;
            PopFromQueue();
        }
    }

    public void StartTutorialMessages(System.Action messagesDoneCallback)
    {
        MessageSystem.Register<AnyInput>(OnAnyInput, gameObject);
        this.messagesDoneCallback = messagesDoneCallback;

        foreach (LocalizedString msg in TweakableData.Instance.tutorialMessages)
        {
            QueueMessage(new GenericMessage(msg));
        }

        // The tutorial challenge is queued only if its ID is not already among the save's
        // completed challenges.
        if (!SessionHandler.Instance.SaveGame.completedChallenges.Contains(TweakableData.Instance.tutorialChallenge.challengeID))
        {
            QueueMessage(new NewChallengeInfo(TweakableData.Instance.tutorialChallenge));
        }


        // With entries, the bubble's open-end event starts the display; with none, PopFromQueue
        // takes its empty branch and runs the callback straight away.
        if (_infoQueue.Count > 0)
        {
            _speechBubblePanel.Open();
        }
        else
        {
            PopFromQueue();
        }

    }

    /// <summary>
    /// Registered only during the pre-pitstop flow; a challenge finished while notices are showing
    /// adds its completed/new pair at the end of the queue.
    /// </summary>
    private void ChallengeCompletedDuringPrepitstop(ChallengeCompletedInfo message)
    {
        BaseChallenge completedChallenge = message.challenge;
        if (completedChallenge != null)
        {
            QueueMessage(new CompletedChallengeInfo(completedChallenge));

            BaseChallenge newChallenge = MonoRSCSingleton<ChallengeHandler, ChallengeHandler.Creator>.Instance.GetNextChallenge(completedChallenge.subCategory);
            if (newChallenge == null) { Debug.LogError("THE NEW CHALLENGE IS NULL!!"); }
            // The entry is queued even when the next challenge is null; OpenNewChallengePanel then
            // opens the panel without updating its widget.
            QueueMessage(new NewChallengeInfo(newChallenge));
        }
    }

    /// <summary>
    /// The queue is not built here but in the CompletePrepitstopFlowCreation handler, which is
    /// registered before the message is sent.
    /// </summary>
    public void StartPrePitstopMessages(System.Action messagesDoneCallback)
    {
        MessageSystem.Register<AnyInput>(OnAnyInput, gameObject);
        SessionHandler.Instance.BeforePrePitstop();

        this.messagesDoneCallback = messagesDoneCallback;

        MessageSystem.Register<ChallengeCompletedInfo>(ChallengeCompletedDuringPrepitstop, this);

        MessageSystem.Register<CompletePrepitstopFlowCreation>(OnCompletePrepitstopFlowCreation, gameObject);
        MessageSystem.Send(new CompletePrepitstopFlowCreation());
    }

    private void OnCompletePrepitstopFlowCreation(CompletePrepitstopFlowCreation message)
    {
        // Unregisters itself so the queue is built once per start.
        MessageSystem.UnRegister<CompletePrepitstopFlowCreation>(OnCompletePrepitstopFlowCreation);

        // Queues completed tier, optional reward, then next tier; for example a first-time tier
        // gives three entries and a repeated one gives two.
        if (SessionHandler.GameSession.NewTierReached)
        {
            QueueMessage(new CompletedTierInfo(SprintTier.CurrentTier));

            if (SessionHandler.GameSession.FirstTimeNewTierReached)
            {
                QueueMessage(new CompletedTierReward(SprintTier.CurrentTier));
            }

            QueueMessage(new NewTierInfo(SprintTier.CurrentTier.NextTier()));
        }

        // The endless-mode note appears only when this run has had no pitstops yet.
        if (SessionHandler.Instance.GameMode == GameMode.EndlessRunner && SessionHandler.GameSession.PitstopsThisRunCounter == 0)
        {
            QueueMessage(new EndlessModeInfo());
        }

        // A completed challenge is always followed by the next challenge of the same subCategory,
        // because the reward is applied when that following panel opens.
        BaseChallenge completedChallenge = MonoRSCSingleton<ChallengeHandler, ChallengeHandler.Creator>.Instance.GetAndClearCompletedChallenge();
        if (completedChallenge != null)
        {
            QueueMessage(new CompletedChallengeInfo(completedChallenge));

            BaseChallenge newChallenge = MonoRSCSingleton<ChallengeHandler, ChallengeHandler.Creator>.Instance.GetNextChallenge(completedChallenge.subCategory);
            if (newChallenge == null) { Debug.LogError("THE NEW CHALLENGE IS NULL!!"); }
            QueueMessage(new NewChallengeInfo(newChallenge));
        }


        if (_infoQueue.Count > 0)
        {
            _speechBubblePanel.Open();
        }
        else
        {
            PopFromQueue();
        }
    }



    private void OnAnyInput(AnyInput message)
    {
        // Input is ignored while time is stopped.
        if (!TimeUtils.IsTimeStopped)
        {
    		SkipToNext();
        }
    }


	/// <summary>
	/// Only sets the flag; Update does the actual close. The collider stays disabled until
	/// OnCloseMessageEnd or PopFromQueue re-enables it.
	/// </summary>
	private void SkipToNext()
    {
        if (_currentMessagePanel != null)
        {
            _skipWhenReady = true;
            if (_currentMessagePanel.collider != null)
            {
                _currentMessagePanel.collider.enabled = false;
            }
        }
    }

	private void Update()
    {
        if(_currentMessagePanel != null && _currentMessageTime != -1)
		{
			_currentMessageTime += TimeUtils.deltaTimeIgnoreTimescale;
            // Closes on timeout, or on a skip once the panel is fully open or 1.2 seconds have
            // passed; e.g. a tap at 0.3 s during the opening animation waits for IsOpen or 1.2 s.
            if (_currentMessageTime > _messageDuration || (_skipWhenReady && (_currentMessagePanel.IsOpen || _currentMessageTime > 1.2f)))
			{
                _currentMessageTime = -1;
                // Subscribed for each close; OnCloseMessageEnd unsubscribes again.
                _currentMessagePanel.CloseEndEvent += this.OnCloseMessageEnd;
				_currentMessagePanel.Close();
                _skipWhenReady = false;
			}
		}
    }

    /// <summary>
    /// Runs when the close animation ends: restores the collider, clears the current panel and
    /// shows the next entry.
    /// </summary>
    private void OnCloseMessageEnd()
    {
        if (_currentMessagePanel != null)
        {
            _currentMessagePanel.CloseEndEvent -= OnCloseMessageEnd;
            if (_currentMessagePanel.collider != null)
            {
                _currentMessagePanel.collider.enabled = true;
            }
            _currentMessagePanel = null;
        }

        PopFromQueue();
    }

    private void QueueMessage(IPrePitstopInfo infoMessage)
    {
        _infoQueue.Add(infoMessage);
    }

    /// <summary>
    /// The else branch runs when the queue is empty, and also when a panel is still current,
    /// finishing the flow in either case.
    /// </summary>
    private void PopFromQueue()
    {

        if (_infoQueue.Count > 0 && _currentMessagePanel == null)
        {
            IPrePitstopInfo message = _infoQueue[0];
            _infoQueue.RemoveAt(0);

            // No entry class derives from another, so exactly one branch matches.
            if (message is CompletedChallengeInfo)
            {
                OpenChallengeCompletedPanel(((CompletedChallengeInfo)message).challenge);
            }

            if (message is NewChallengeInfo)
            {
                OpenNewChallengePanel(((NewChallengeInfo)message).challenge);
            }

            if (message is CompletedTierInfo)
            {
                OpenTierCompletedPanel(((CompletedTierInfo)message).tier);
            }

            if (message is CompletedTierReward)
            {
                OpenTierRewardPanel(((CompletedTierReward)message).tier);
            }

            if (message is NewTierInfo)
            {
                OpenNewTierPanel(((NewTierInfo)message).tier);
            }

            if (message is GenericMessage)
            {
                OpenGenericMessagePanel(((GenericMessage)message).message);
            }

            if (message is EndlessModeInfo)
            {
                OpenEndlessInfoPanel(message as EndlessModeInfo);
            }

            // Some entries open no panel, such as a tier reward with no CompletionReward;
            // recursing moves on so the flow does not stall.
            if (_currentMessagePanel == null)
            {
                PopFromQueue();
            }
            else if (_currentMessagePanel.collider != null)
            {
                _currentMessagePanel.collider.enabled = true;
            }
        }
        else
        {
            _speechBubblePanel.Close();
            MessageSystem.UnRegister<AnyInput>(OnAnyInput);
            MessageSystem.UnRegister<ChallengeCompletedInfo>(ChallengeCompletedDuringPrepitstop);

            if (messagesDoneCallback != null)
            {
                messagesDoneCallback();
            }
        }
    }

    /// <summary>
    /// The challenge is stored so its reward is applied when the next new-challenge panel opens,
    /// not here.
    /// </summary>
    private void OpenChallengeCompletedPanel(BaseChallenge completedChallenge)
    {
        MessageSystem.Send(new ChangeShopKeeperState(this._challengeCompletedShopkeeperState));
        _completedChallenge = completedChallenge;
        _challengeCompletedWidget.UpdateWidget(completedChallenge);
        OpenNewMessagePanel(_challengeCompletedPanel);
    }

    private void OpenNewChallengePanel(BaseChallenge newChallenge)
    {
        // Applies the pending reward once, then clears it so a later new-challenge panel does not
        // apply it again.
        if (_completedChallenge != null)
        {
            _completedChallenge.reward.ApplyReward(_completedChallenge.challengeID);
            _completedChallenge = null;
        }

        MessageSystem.Send(new ChangeShopKeeperState(this._newChallengeShopkeeperState));
        if (newChallenge != null)
        {
            // Starts or fetches the challenge in ChallengeHandler before the widget shows it.
            MonoRSCSingleton<ChallengeHandler, ChallengeHandler.Creator>.Instance.StartOrGetChallenge(newChallenge.challengeID);
            _newChallengeWidget.UpdateWidget(newChallenge);
        }
        OpenNewMessagePanel(_newChallengePanel);
    }

    private void OpenTierCompletedPanel(SprintTier completedTier)
    {
        MessageSystem.Send(new ChangeShopKeeperState(this._tierCompletedShopkeeperState));
        _tierCompletedWidget.UpdateWidget(completedTier);
        OpenNewMessagePanel(_tierCompletedPanel);
    }

    private void OpenTierRewardPanel(SprintTier completedTier)
    {
        MessageSystem.Send(new ChangeShopKeeperState(this._tierCompletedShopkeeperState));

        if (completedTier.CompletionReward != null)
        {
            // The reward is generated before the widget reads it and applied after the treasure
            // panel opens, with "CompletedTier" as the ID.
            completedTier.CompletionReward.GenerateReward();
            _tierRewardWidget.UpdateWidget(completedTier.CompletionReward);
            OpenNewMessagePanel(_treasurePanel);
            completedTier.CompletionReward.ApplyReward("CompletedTier");
        }
        else
        {
            // No panel opens on this path, so PopFromQueue skips straight to the next entry.
            Debug.LogError("Missing Reward for Tier Completion: #" + completedTier.TierNumber);
        }
    }

    private void OpenEndlessInfoPanel(EndlessModeInfo message)
    {
        MessageSystem.Send(new ChangeShopKeeperState(this._endlessShopkeeperState));
        OpenNewMessagePanel(_endlessPanel);
    }

    /// <summary>
    /// The parameter receives the next tier queued by OnCompletePrepitstopFlowCreation, while
    /// NewTierReached is sent with SprintTier.CurrentTier.
    /// </summary>
    private void OpenNewTierPanel(SprintTier completedTier)
    {
        MessageSystem.Send(new ChangeShopKeeperState(this._newTierShopkeeperState));
        SprintTier.ReleaseShownTier();
        MessageSystem.Send(new NewTierReached(SprintTier.CurrentTier));
        _newTierWidget.UpdateWidget(completedTier);
        OpenNewMessagePanel(_newTierPanel);
    }

    private void OpenGenericMessagePanel(ElvaRen.Framework.Localization.LocalizedString message)
    {
        MessageSystem.Send(new ChangeShopKeeperState(this._newChallengeShopkeeperState));
        _genericMessageWidget.UpdateWidget(message);
        OpenNewMessagePanel(_genericMessagePanel);
    }

    /// <summary>
    /// Clears any skip left over from the previous panel and starts the timer at 0, which Update
    /// counts up from.
    /// </summary>
    private void OpenNewMessagePanel(AnimatedPanel panel)
    {
        _skipWhenReady = false;
        _currentMessagePanel = panel;
        _currentMessageTime = 0;
        panel.Open();
    }

    /// <summary>
    /// Set by OpenChallengeCompletedPanel and consumed by OpenNewChallengePanel; Reset does not
    /// clear it.
    /// </summary>
    private BaseChallenge _completedChallenge;



}
